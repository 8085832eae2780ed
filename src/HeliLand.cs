/*
 * Judges each collision against the helicopter's local up axis at its COG child: contacts on the
 * underside count as landings, and anything else is a crash worth 100 damage. Triggers track
 * whether the craft is over the landing pad and apply damage in water.
 */
using UnityEngine;

public class HeliLand : MonoBehaviour
{
	public bool hit;
	public Transform centerofgravity;
	bool isTrigedParkingPlan;

	// Use this for initialization
	void Start ()
	{
		centerofgravity = transform.FindChild ("COG");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnCollisionEnter (Collision collision)
	{
		ContactPoint contact = collision.contacts [0];
		
		//似乎检测物体间碰撞实际接触点的时候要先获取一个法线，直升机的法线值为垂直Y                     
		Vector3 normal = this.centerofgravity.TransformDirection (Vector3.up);
		Vector3 pos = contact.point - this.centerofgravity.position;
		
		//向量与法线的点乘积小于0，此时其夹角大于90
		if (Vector3.Dot (normal, pos) < 0) {
			// Underside hits faster than 5 deal the truncated speed doubled as damage, so 7.9
			// becomes 7, then 14. A slower touchdown ends the game as a loss if the craft is
			// already Damaged and not on the pad.
			if (collision.relativeVelocity.magnitude > 5) {
				GetComponent<DamageManager> ().ApplyDamage ((int)collision.relativeVelocity.magnitude * 2);
			} else {
				if (transform.root.GetComponent<PlayerManager> ()._heliPhysics.heliState == HeliPhysics.HeliState.Damaged && !isTrigedParkingPlan) {
					GameUIManager.instance.OnGameOver (false);

				}
			}
		} else {
			GetComponent<DamageManager> ().ApplyDamage (100);
		}
		hit = true;
	}
	
	void OnCollisionExit (Collision collision)
	{
		hit = false;
	}

	void OnTriggerStay(Collider col)
	{
		if (col.transform.name == "Paring_plan") {
			isTrigedParkingPlan = true;
			
		}

		//检测掉水
		if (col.gameObject.layer == LayerMask.NameToLayer ("Water")&&transform.GetComponent<DamageManager> ()) {
			transform.GetComponent<DamageManager> ().ApplyDamage (100);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.transform.name == "Paring_plan") {
			isTrigedParkingPlan = false;
			
		}
	}
}
