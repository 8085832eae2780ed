using UnityEngine;

public class LeaderBoardButton : MonoBehaviour 
{
	/// <summary>
	/// 主页中隐藏schoreSocre...
	/// </summary>
	void Awake()
	{
		this.gameObject.SetActive(false);
	}
	
    /// <summary>
	/// OnClick...
	/// </summary>
	void OnClick()
	{		
		GameCenter.instance.showLeaderBoard();
	}
}
