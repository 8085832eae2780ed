/*
 * Shows the game-over layer and plays the game-over sound; a call while it is already active does
 * nothing.
 */
using UnityEngine;

public class OverLayer : MonoBehaviour
{
	private static OverLayer _instance;
	
	public static OverLayer instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public void showLayer()
	{
		if(gameObject.activeSelf)
		{
			return;
		}
		gameObject.SetActive(true);
		SoundControl.instance.PlaySound(SoundEnum.GameOver);
	}
}
