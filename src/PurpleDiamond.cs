/*
 * A collectible gem that makes its collider a trigger, removes any rigidbody and hides itself on
 * contact. In Teach mode the pickup completes the PickUp step, and in other modes it sets
 * LevelUpLayer.pickUpPurple and plays the gem sound.
 */
using UnityEngine;

public class PurpleDiamond : MonoBehaviour 
{



	// Use this for initialization
    void Start() 
    {
		gameObject.collider.isTrigger = true;

        Debug.Log("  destroy rigidbady ~~~~!!! " + gameObject.GetComponent<Rigidbody>());
	    
        if (gameObject.GetComponent<Rigidbody>())
        {
            Debug.Log("  destroy rigidbady ~~~~!!! ");
            Destroy(gameObject.GetComponent<Rigidbody>());
        }
    
    }
	
	// Update is called once per frame
	void Update () 
    {
		
	}

	/// <summary>
	/// Any collider sets off the pickup, because the layer is only logged here.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{

       
        Debug.Log("other = " + other.collider.gameObject.layer);

        if (GameConfig.nGameMode == GameMode.Teach)
        {
            this.gameObject.SetActive(false);
            StepLayer.instance.CallBack_Complete(StepLayer.Step.PickUp);
        }
        else
        {
            LevelUpLayer.instance.pickUpPurple = true;
            SoundControl.instance.PlaySound(SoundEnum.Gem);
            this.gameObject.SetActive(false);
        }

		
	}
}
