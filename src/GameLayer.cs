/*
 * Shows or hides its own object on request; ExamUIManager shows it at start and hides it when a
 * run ends.
 */
using UnityEngine;

public class GameLayer : MonoBehaviour
{
	private static GameLayer _instance;
	
	public static GameLayer instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public void showLayer()
	{
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}
	
	public void hideLayer()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
}
