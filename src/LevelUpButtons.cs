/*
 * Routes level-complete button clicks to scene loads or a share dialog, exposing the most recently
 * awakened instance as a static singleton.
 */
using UnityEngine;

public class LevelUpButtons : MonoBehaviour {

	public GameObject _Retry;
	public GameObject _Menu;
	public GameObject _Next;
	public GameObject _Share;

	static LevelUpButtons _instance;

	public static LevelUpButtons instance {
		get{ return _instance; }
	}
	void Awake() {
		_instance = this;
	}
	
	/// <summary>
	/// The clicked object is compared to each assigned button in turn; an unmatched object does
	/// nothing.
	/// </summary>
	public void OnButton(GameObject clickbutton)
	{
		if (clickbutton.Equals (_Next)) {
			OnNext();
		}
		else if (clickbutton.Equals (_Retry)) {
			OnRetry();
		}
		else if(clickbutton.Equals(_Menu)){
			OnMenu();
		}
		else if(clickbutton.Equals(_Share)){
			OnShare();
		}
	}
	
	void OnNext()
	{
		GameConfig.nLevel ++;

		// Past the last level, play moves to the next space at level 0 until nSpace reaches 2,
		// then stays at level 7.
		if (GameConfig.nLevel >= GameConfig.nLevelMax) {
			if(GameConfig.nSpace < 2)
			{
				GameConfig.nSpace ++;
				GameConfig.nLevel = 0;
			} else {
				GameConfig.nLevel = 7;
			}
		}

		GameTools.LoadLevel (SceneName.nGameLevel (GameConfig.nSpace, GameConfig.nLevel));
	}
	
	void OnRetry()
	{
		// Teach mode always replays the fixed tutorial scene.
		if(GameMode.Teach == GameConfig.nGameMode)
		{
			GameTools.LoadLevel ("level0-0");
		}else{
			GameTools.LoadLevel (SceneName.nGameLevel(GameConfig.nSpace, GameConfig.nLevel));
		}
	}
	
	void OnMenu()
	{
		GameTools.LoadLevel ("MainScene");
	}
	
	void OnShare()
	{
		UMengSocial.instance.openShare(LanguageText.instance.messageOfSocial(SocialMode.LevelUp));
	}
}
