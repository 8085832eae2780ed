/*
 * On any collision, deals a fixed 20 damage through the DamageManager on the parent object and
 * logs the other collider's name.
 */
using UnityEngine;

public class BodyCollider : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnCollisionEnter( Collision collision)
	{
		
		transform.parent.GetComponent<DamageManager>().ApplyDamage(20);
		Debug.Log("collision.name = "+ collision.collider.name); 
	}
}
