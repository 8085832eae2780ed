/*
 * On a damaging object such as a missile: when it hits something it spawns its hit effect, gives
 * Damage to the hit object if that object's tag is one of TargetTag, and is destroyed.
 */
using UnityEngine;

public class Damage : DamageBase
{
	void OnCollisionEnter(Collision collision)
	{
		if (Effect) Instantiate(Effect, transform.position, transform.rotation);
		GameObject hit = collision.collider.gameObject;
		foreach (string targetTag in TargetTag)
		{
			if (hit.tag == targetTag)
			{
				hit.SendMessage("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
		Destroy(gameObject);
	}
}
