/*
 * When spawned, plays a random clip and then scatters Num copies of Prefab around itself. Each
 * copy is scaled, given a random push and destroyed after LifeTimeObject seconds.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour
{
	public Vector3 Force;
	public GameObject Prefab;
	public int Num; 
	public AudioClip[] Sounds;
	public bool RandomScale;
	public int Scale = 20;
	public float LifeTimeObject=2.0f;
	
	void Start ()
	{
		if (Sounds.Length > 0) AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)],transform.position);
		if (Prefab)
		{
			for (int i=0; i<Num;i++)
			{
				// Integer Random.Range excludes its max, so offsets run from -1.0 to 0.9 on x and
				// z and from -1.0 to 1.9 on y, which sends debris upward more often.
				Vector3 RandomPos = new Vector3(Random.Range(-10,10),Random.Range(-10,20),Random.Range(-10,10))/10.0f;
				GameObject temp = (GameObject)Instantiate(Prefab, transform.position+RandomPos, transform.rotation);
				Destroy(temp,LifeTimeObject);
				float RandomScaleTemp = Scale;
				// This is the integer overload, so a Scale of 20 gives whole sizes from 1 to 19,
				// never 20.
				if (RandomScale) RandomScaleTemp = Random.Range(1, Scale);
				// A zero or negative size keeps the prefab's own scale.
				if (RandomScaleTemp>0) temp.transform.localScale = new Vector3(RandomScaleTemp, RandomScaleTemp, RandomScaleTemp);
				if (temp.rigidbody)
				{
					Vector3 RandomForce = new Vector3(Random.Range(-Force.x, Force.x), Random.Range(-Force.y, Force.y), Random.Range(-Force.z, Force.z));
		        	temp.rigidbody.AddForce(RandomForce);
				}	
			}
		}
	}
}
