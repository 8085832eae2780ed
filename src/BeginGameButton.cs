/*
 * OK button whose click tells the game UI controller that the player has confirmed the start of
 * the game.
 */
using UnityEngine;

public class BeginGameButton : MyUIButton {
	
	public GameUIController _gameUIController;
	void Start () {
		base.Start();
		EnglishName = " OK ";
		ChineseName = "确定";
		setLabelText();
	}
	
	void Update () {
	
	}
	
	
	void OnClick()
	{
		Debug.Log("BeginGameButton OnClick~~~~~!!!");
		_gameUIController.OKGameBegin();
	}
}
