/*
 * Forwards the AdsMogo interstitial call to the Java object held by AndroidHandle; on other
 * platforms the call does nothing.
 */
using UnityEngine;

public class AdsMogoInsert : MonoBehaviour {
	
	private static AdsMogoInsert _instance;
	public static AdsMogoInsert instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("AdsMogoInsert").AddComponent<AdsMogoInsert>();
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	/**
	 * 初始化插屏广告
	 */
	public void initInsert()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidHandle.instance.obj.Call("AdsMogo_InitInsert");
		}
	}
}
