/*
 * On start, loads the scene named by curScene, which defaults to SceneName.nMain.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
	//要加载的场景
	public static string curScene = SceneName.nMain;
	
	void Start()
	{
		Debug.Log("LoadingScene : " + curScene);
		Application.LoadLevel(curScene);
	}
}
