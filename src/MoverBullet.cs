/*
 * Straight-line projectiles get their velocity set every physics step, and physics-driven ones are
 * turned to face the way they travel.
 */
using UnityEngine;
public class MoverBullet : WeaponBase
{
	public int Lifetime = 0; 
	public float Speed = 80;
	public float SpeedMax=80;
	public float SpeedMult = 1;
	
	void Start()
	{
		Destroy(gameObject, Lifetime);
	}

	
	void FixedUpdate()
	{
		if (!rigidbody) return;
		if (!RigidbodyProjectile) rigidbody.velocity = transform.forward * Speed;
		else { if (rigidbody.velocity.normalized!=Vector3.zero) transform.forward = rigidbody.velocity.normalized;	}
		// Speed grows by SpeedMult per second until it reaches SpeedMax.
		if (Speed < SpeedMax) Speed += SpeedMult*Time.fixedDeltaTime;
	}
}
