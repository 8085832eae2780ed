/*
 * Manager for teach mode. It registers itself as the singleton in Awake, and OnStart begins play
 * and the first tutorial step. On game over it stops music and 3D sound, hides the game and step
 * layers, shows the over layer and disables controls.
 */
using UnityEngine;

public class TeachUIManager : GameUIManager
{
	private static TeachUIManager _instance;
	
	public static TeachUIManager instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
		BaseAwake();
		Debug.Log("TeachUIManager Awake");
	}

	public override void OnStart ()
	{
		GameLayer.instance.showLayer();
		gameState = GameState.Playing;
		StepLayer.instance.OnNext();
	}
	
	public override void OnStartCountDown ()
	{
		gameState = GameState.Playing;
	}
	
	public override void OnGameOver (bool crash)
	{
		// Only acts during play or the level-up animation, so a second call after the state has
		// changed does nothing.
		if(gameState != GameState.Playing && gameState != GameState.LevelUpAnimation)
		{
			return;
		}
		MusicControl.instance.StopMusic();
		PlayerManager.n3DSound = false;
		GameLayer.instance.hideLayer();
		if(crash)
		{
			gameState = GameState.Crash;
		}
		else
		{
			gameState = GameState.TeachFinish;
		}
		StepLayer.instance.hideLayer();
		OverLayer.instance.showLayer();
		GameUIManager.instance.setControlEnable(false);
	}
	
	public override void CallBack_Crash()
	{
		OverLayer.instance.showLayer();
	}
}
