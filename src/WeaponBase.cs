/*
 * Projectile settings shared by subclasses: owner, target, target tags, whether physics drives
 * motion, and spin.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour
{
	[HideInInspector]
	public GameObject Owner;
	[HideInInspector]
	public GameObject Target;
	public string[] TargetTag = { "Enemy" };
	
	public bool RigidbodyProjectile;
	public Vector3 TorqueSpeedAxis;
	public GameObject TorqueObject;
}
