/*
 * Handles rotor contact. While a collider that is not ignored stays in the trigger, it turns the
 * audio on and builds up damage. The damage goes in 10-point chunks to a DamageManager on the
 * grandparent. Solid colliders also start the hit particles, which stop on exit.
 */
using UnityEngine;
public class PropellerController : MonoBehaviour {
	public AudioClip _OnTriggerClip;
	public enum PropellerType{
		MainRotor,
		TailRotor,
	}
	
	public PropellerType RotorType;
	
	public GameObject HeliBlades;
	public GameObject HitParticles;
	public GameObject BladesBlur;
	
	private float _hitForce;
	private bool _hit = false;
	private GameObject _heli;
	
	void Start () {	
		
	}
	
	void Update () {
	}
	
	private float damage;
	void OnTriggerStay( Collider col)
	{
		
		// Colliders on the "stop" and "IsTrigger" layers are ignored entirely.
		if(col.gameObject.layer==LayerMask.NameToLayer("stop")||col.gameObject.layer==LayerMask.NameToLayer("IsTrigger"))return;
		
		gameObject.audio.volume = 1;
		
		// Damage builds at 60 per second, so a 10-point hit lands about every 1/6 s of contact.
		damage += 60*Time.deltaTime;
		if(damage>10){
			if(transform.parent.parent.GetComponent<DamageManager>())
				transform.parent.parent.GetComponent<DamageManager>().ApplyDamage(10);
			damage -= 10;
		}
		if(!col.isTrigger)
		{
			_hit = true;
			HitParticles.particleSystem.Play();
			
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		gameObject.audio.volume = 0;
		
		if(!col.isTrigger)
		{
			_hit = false;
			HitParticles.particleSystem.Stop();
		}
	}
	
	void OnCollisionStay(Collision col)
	{
		// Moves the hit particles to the first contact point.
		HitParticles.transform.position = col.contacts[0].point;
	}
}
