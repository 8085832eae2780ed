/*
 * Drives the level's screens through gameState. OnStart shows the game layer and starts play.
 * OnGameOver stops the music and 3D sound and shows the over layer. OnLevelUp plays the level-up
 * sound and shows its layer. Both end paths also turn the controls off.
 */
using UnityEngine;

public class ExamUIManager : GameUIManager
{
	private static ExamUIManager _instance;
	
	public static ExamUIManager instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
		BaseAwake();
		Debug.Log("ExamUIManager Awake");
	}

	public override void OnStart ()
	{
		GameLayer.instance.showLayer();
		gameState = GameState.Playing;
	}
	
	public override void OnStartCountDown ()
	{
		gameState = GameState.Playing;
	}
	
	//坠毁，或受损后降落在停机坪外
	public override void OnGameOver (bool crash)
	{
		// A hit during the level-up animation still ends the run as a crash, while any other state
		// returns at once.
		if(gameState != GameState.Playing && gameState != GameState.LevelUpAnimation)
		{
			return;
		}
		MusicControl.instance.StopMusic();
		PlayerManager.n3DSound = false;
		GameLayer.instance.hideLayer();
		gameState = GameState.Crash;
		OverLayer.instance.showLayer();
		GameUIManager.instance.setControlEnable(false);
	}
	
	public override void CallBack_Crash()
	{
		OverLayer.instance.showLayer();
	}
	
	//过关
	public void OnLevelUp()
	{
		if(gameState != GameState.Playing)
		{
			return;
		}
		gameState = GameState.LevelUpAnimation;
		setControlEnable(false);
		GameLayer.instance.hideLayer();
		MusicControl.instance.StopMusic();
		SoundControl.instance.PlaySound(SoundEnum.LevelUp);
		LevelUpLayer.instance.showLayer();
	}
}
