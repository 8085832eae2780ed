/*
 * When spawned, plays one random clip from Sounds at its position and pushes every rigidbody
 * within Radius away from it.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public int Force; 
	public int Radius; 
	public AudioClip[] Sounds; 
	
	void Start ()
	{
		Vector3	   position = transform.position;
		Collider[] colliders = Physics.OverlapSphere(position, Radius);
		
		if (Sounds.Length > 0) AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)],transform.position);
		
		foreach (Collider hit in colliders)
		{
		    // The last argument lifts the apparent blast centre, so bodies are also thrown upward.
		    if (hit.rigidbody)
		        hit.rigidbody.AddExplosionForce(Force, position, Radius, 3);
		}		
	}
}
