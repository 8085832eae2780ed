using UnityEngine;

public class WheelsCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision){
		
		transform.parent.GetComponent<HeliLand>().hit = true;

		Debug.Log("collision.name = " + collision.collider.name);
	}
}
