/*
 * A MyUIButton labelled START or 开始游戏 that logs and loads the MissionScene scene when clicked.
 */
using UnityEngine;

public class StartButton : MyUIButton {

	// Use this for initialization
	new void Start () {
		base.Start();
		
		EnglishName = " START ";
		ChineseName = "开始游戏";
		setLabelText();
	}
	
	/// <summary>
	/// OnClick...
	/// </summary>
	new void OnClick()
	{
		base.OnClick();

		Debug.Log("GameQuitButton OnClick~~~~~~~!!!");
		
		Application.LoadLevel("MissionScene");
	}
}
