using UnityEngine;

public class PA_ArchAI : MonoBehaviour {

    public Transform[] fightWay;

    private PA_State paState = PA_State.FIGHT;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
    void Update()
    {
    }

    void LateUpdate()
    {

    }

    void FixedUpdate()
    {
    }

    void FightUpdate()
    {

    }

}
