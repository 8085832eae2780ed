/*
 * Forwards leaderboard scores and the leaderboard view to the Java object held by AndroidHandle;
 * on other platforms these calls do nothing.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour {
	
	private static GameCenter _instance;
	public static GameCenter instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("GameCenter").AddComponent<GameCenter>();
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	/**
	 * 提交分数
	 */
	public void reportScore(int score, GameCenterScore board, int context)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidHandle.instance.obj.Call("GC_ReportScore", score, board.ToString(), context);
		}
	}
	
	/**
	 * 显示排行榜
	 */
	public void showLeaderBoard()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidHandle.instance.obj.Call("GC_ShowLeaderBoard");
		}
	}
}
