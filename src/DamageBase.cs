/*
 * Holds the damage amount, hit effect, owner and target tags that a damaging object carries.
 */
using UnityEngine;

public class DamageBase : MonoBehaviour
{
	[HideInInspector]
	public GameObject Owner;
	public int Damage = 20;
	public GameObject Effect;
	public string[] TargetTag = { "Enemy" };
}
