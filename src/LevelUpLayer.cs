/*
 * Singleton result layer shown when a level is cleared. Gameplay sets pickUpPurple and
 * finishInTime beforehand, and showLayer turns them into one to three stars. It then lights the
 * star sprites one after another, saves the star count and may open the rating prompt.
 */
using UnityEngine;

public class LevelUpLayer : MonoBehaviour
{
	private bool _pickUpPurple;
	public LevelUpStar[] _SpriteStars;
	public UISprite _LevelUp;
	public UISprite _InTime;
	public UISprite _Purple;
	
	private static LevelUpLayer _instance;
	
	/// <summary>
	/// Starts as true, so the in-time star is awarded unless gameplay clears it.
	/// </summary>
	private bool _finishInTime = true;
	
	public static LevelUpLayer instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	//only open when level up
	public void showLayer()
	{
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		AdsMogoBanner.instance.showBanner();
		//	show star
		GameUIManager.instance.gameState = GameState.LevelUp;
		// Passing is worth one star, plus one for the purple pickup and one for finishing in time,
		// so meeting both gives 3.
		int nStar = 1;
		_LevelUp.enabled = true;
		if(_pickUpPurple)
		{
			_Purple.enabled = true;
			nStar ++;
		}
		else
		{
			_Purple.enabled = false;
		}
		if(_finishInTime)
		{
			_InTime.enabled = true;
			nStar ++;
		}
		else
		{
			_InTime.enabled = false;
		}
		//	star animation
		for(int i=0;i<nStar;i++)
		{
			// Invokes startStar0Anim, startStar1Anim and startStar2Anim by name at 0.5 s, 0.8 s
			// and 1.1 s; one handler exists for each of the three stars.
			Invoke("startStar" + i + "Anim",0.5f + i*0.3f);
		}
		//	save star num;
		GameSave.instance.setLevelPass(GameConfig.nSpace,GameConfig.nLevel,nStar,0);
		if(PopUpRate.instance.isOpenRate())
		{
			PopUpRate.instance.openRate();
		}
	}
	void startStar0Anim()
	{
		_SpriteStars[0].LightUp ();
	}
	void startStar1Anim()
	{
		_SpriteStars[1].LightUp ();
	}
	void startStar2Anim()
	{
		_SpriteStars[2].LightUp ();
	}
	
	public void hideLayer()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
		AdsMogoBanner.instance.showBanner();
	}
	public bool pickUpPurple
	{
		get{return _pickUpPurple;}
		set{_pickUpPurple = value;}
	}
	public bool finishInTime
	{
		get{return _finishInTime;}
		set{_finishInTime = value;}
	}
}
