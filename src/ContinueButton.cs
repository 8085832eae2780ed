/*
 * Pause-menu button, labelled by language, that hides the pause menu and then resumes play through
 * the game UI controller.
 */
using UnityEngine;

public class ContinueButton : MyUIButton {
	
	public PauseMenuController _pauseMenuCtrl;
	
	public GameUIController _gameUIController;
	// Use this for initialization
	void Awake()
	{
		// Overwrites any inspector value with the controller on the root object, so this button
		// must sit under that root.
		_gameUIController = transform.root.GetComponent<GameUIController>();
	}
	void Start () {
		base.Start();
		EnglishName = "CONTINUE";
		ChineseName = "继续";
		setLabelText();
		
	}
	
	void Update () {
	
	}
	
	void OnClick()
	{
		base.OnClick();
		Debug.Log("ContinueButton OnClick~~~~~~~!!!");
		_pauseMenuCtrl.Hide();
		_gameUIController.ContinueGame();
	}
}
