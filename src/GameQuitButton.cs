/*
 * Quit button that leaves the current level by loading the scene named MissionScene.
 */
using UnityEngine;

public class GameQuitButton : MyUIButton {

	
	// Use this for initialization
	void Start () {
		base.Start();
		EnglishName = "QUIT";
		ChineseName = "退出";
		setLabelText();
	}
	

	
	void OnClick()
	{
		base.OnClick();
		Debug.Log("GameQuitButton OnClick~~~~~~~!!!");
		Application.LoadLevel("MissionScene");
	}
}
