/*
 * Forwards Umeng sharing to the Java object held by AndroidHandle; on other platforms the call
 * does nothing.
 */
using UnityEngine;

public class UMengSocial : MonoBehaviour {
	
	private static UMengSocial _instance;
	public static UMengSocial instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("UMengSocial").AddComponent<UMengSocial>();
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	/**
	 * 分享
	 */
	public void openShare(string message)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidHandle.instance.obj.Call("UM_OpenShare", message);
		}
	}
}
