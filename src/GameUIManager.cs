/*
 * Base for the per-mode UI managers. A subclass's Awake calls BaseAwake, which records the mode so
 * that the static instance property routes to the matching subclass singleton. Start then hides
 * the UI layers, runs initValue and starts the game music. Subclasses react to start, countdown,
 * game over and crash through the abstract methods.
 */
using UnityEngine;

public abstract class GameUIManager : MonoBehaviour
{
	public GameObject _DebugLayer;
	
	public GameMode _GameMode;
	
	private GameObject _GameControl;
	
	public GameObject[] _AllUI;
	
	protected GameState _GameState;
	
	/// <summary>
	/// Routes by GameConfig.nGameMode, which BaseAwake sets; an unknown mode logs an error and
	/// falls back to the exam manager.
	/// </summary>
	public static GameUIManager instance
	{
		get
		{
			switch(GameConfig.nGameMode)
			{
			case GameMode.Story:
				return ExamUIManager.instance;
			case GameMode.Teach:
				return TeachUIManager.instance;
			default:
				Debug.LogError("instance == error");
				return ExamUIManager.instance ;
			}
		}
	}
	
	public GameState gameState
	{
		get{return _GameState;}
		set{_GameState = value;}
	}
	
	public void BaseAwake()
	{
		GameConfig.nGameMode = _GameMode;
		Debug.Log("UIAwake");
		// A value of zero leaves Unity's default frame rate in place.
		if(GameConfig.nFrameRate != 0)
		{
			Application.targetFrameRate = GameConfig.nFrameRate;
		}
		_GameState = GameState.Waiting;
		// Activating each layer lets Unity run its Awake, so any layer that sets a static instance
		// there has it before Start hides the layers again.
		for(int i=0;i<_AllUI.Length;i++)
		{
			_AllUI[i].gameObject.SetActive(true);
		}
		if(!_GameControl)
		{
			_GameControl = GameObject.Find("PlayerControllers");
		}
	}
	protected void Start()
	{
		for(int i=0;i<_AllUI.Length;i++)
		{
			_AllUI[i].gameObject.SetActive(false);
		}
		if(!GameLayer.instance.gameObject.activeSelf)
		{
			GameLayer.instance.gameObject.SetActive(true);
		}
		// initValue sets StartAnimation and then calls OnStart, which a subclass may move to
		// Playing.
		initValue();
		MusicControl.instance.PlayMusic(MusicEnum.GameMusic);
	}
	protected void initValue()
	{
		_GameState = GameState.StartAnimation;
		GameIsReady();
		if(_DebugLayer)
		{
			_DebugLayer.gameObject.SetActive(false);
		}
	}
	
	public void GameIsReady()
	{
		OnStart();
	}

	public void setControlEnable(bool enabled)
	{
		if(_GameControl)
		{
			_GameControl.SetActive(enabled);
		}
	}
	
	public abstract void OnStart();
	
	public abstract void OnStartCountDown();
	
	public abstract void OnGameOver(bool crash);
	
    public abstract void CallBack_Crash();
}
