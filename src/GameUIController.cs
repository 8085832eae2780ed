/*
 * Switches the in-game menus, each public method activating a fixed set of panels. Awake hides
 * everything, and three seconds after Start the main, info and timer panels appear with time
 * frozen. OKGameBegin unfreezes time and starts the countdown. Pause and loss stop the countdown;
 * continue restarts it.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {
	
	public GameObject _mainMenu;
	public GameObject _winMenu;
	public GameObject _loseMenu;
	public GameObject _pauseMenu;
	public GameObject _infoMenu;
	public GameObject _timeLabel;
	public GameObject _playerController;
	// Use this for initialization
	void Awake()
	{	
		// This replaces any Inspector assignment with the object tagged PlayerController.
		// FindGameObjectWithTag only finds active objects, so it must run before HideAllUI
		// deactivates it.
		_playerController = GameObject.FindGameObjectWithTag("PlayerController");
		Debug.Log("_playerController = "+_playerController);
		HideAllUI();
	}
	void Start () {

		Invoke("showMianAndInfoMenu",3.0f);
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void HideAllUI()
	{
		_mainMenu.SetActive(false);
		_winMenu.SetActive(false);
		_loseMenu.SetActive(false);
		_pauseMenu.SetActive(false);
		_infoMenu.SetActive(false);
		_timeLabel.SetActive(false);
		_playerController.SetActive(false);
	}
	
	private void showMianAndInfoMenu()
	{
		_mainMenu.SetActive(true);
		_timeLabel.SetActive(true);
		_infoMenu.SetActive(true);
		// Freezing time stops physics and scaled-time Invoke calls until OKGameBegin sets
		// timeScale back to 1.
		Time.timeScale = 0;
	}
	
	public void OKGameBegin()
	{
		_infoMenu.SetActive(false);
		_playerController.SetActive(true);
		_timeLabel.SetActive(true);
		beginGame();
		Time.timeScale = 1;
	}
	
	public void OnLevelUP()
	{
		Debug.Log("过关~~~~~！！！");
		_mainMenu.SetActive(false);
		_winMenu.SetActive(true);
		_loseMenu.SetActive(false);
		_pauseMenu.SetActive(false);
		_timeLabel.SetActive(false);
		_infoMenu.SetActive(false);
	}
	
	public void beginGame()
	{
		// The countdown is a TimeController on the time label, fetched again on each call.
		TimeController tc = _timeLabel.GetComponent<TimeController>();
		tc.beginTimeReduce();
	}
	
	public void ContinueGame()
	{
		TimeController tc = _timeLabel.GetComponent<TimeController>();
		tc.beginTimeReduce();
		
		_mainMenu.SetActive(true);
		_winMenu.SetActive(false);
		_loseMenu.SetActive(false);
		_pauseMenu.SetActive(false);
		_timeLabel.SetActive(true);
		_infoMenu.SetActive(false);
		_playerController.SetActive(true);
	}
	
	/// <summary>
	/// Pausing stops the countdown and disables the player controller but leaves Time.timeScale
	/// unchanged.
	/// </summary>
	public void pauseGame()
	{
		TimeController tc = _timeLabel.GetComponent<TimeController>();
		tc.pauseTimeReduce();
		
		_mainMenu.SetActive(false);
		_winMenu.SetActive(false);
		_loseMenu.SetActive(false);
		_pauseMenu.SetActive(true);
		_timeLabel.SetActive(false);
		_infoMenu.SetActive(false);
		_playerController.SetActive(false);	
	}
	
	public void gameLost()
	{
		TimeController tc = _timeLabel.GetComponent<TimeController>();
		tc.pauseTimeReduce();
		
		_mainMenu.SetActive(false);
		_winMenu.SetActive(false);
		_loseMenu.SetActive(true);
		_pauseMenu.SetActive(false);
		_timeLabel.SetActive(false);
		_infoMenu.SetActive(false);
		_playerController.SetActive(false);
	}
}
