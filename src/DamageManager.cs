/*
 * Hit points of the helicopter, on heliModel. Every hit marks the HeliPhysics on the Player root
 * Damaged; when the points reach zero the game ends as a crash, once.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour
{
	public int hp = 100;

	private HeliPhysics _heliPhysics;
	private bool _dead;

	void Awake()
	{
		_heliPhysics = transform.root.GetComponent<HeliPhysics>();
	}

	public void ApplyDamage(int damage)
	{
		if(_dead)
		{
			return;
		}
		hp -= damage;
		Debug.Log("ApplyDamage " + damage + " hp = " + hp);
		if(_heliPhysics)
		{
			_heliPhysics.heliState = HeliPhysics.HeliState.Damaged;
		}
		if(hp <= 0)
		{
			hp = 0;
			_dead = true;
			GameUIManager.instance.OnGameOver(true);
		}
	}
}
