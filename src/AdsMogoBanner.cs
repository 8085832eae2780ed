/*
 * Forwards the AdsMogo banner calls to the Java object held by AndroidHandle; on other platforms
 * these calls do nothing.
 */
using UnityEngine;

public class AdsMogoBanner : MonoBehaviour {
	
	private static AdsMogoBanner _instance;
	public static AdsMogoBanner instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("AdsMogoBanner").AddComponent<AdsMogoBanner>();
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	/**
	 * 初始化横幅广告
	 */
	public void initBanner()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidHandle.instance.obj.Call("AdsMogo_InitBanner");
		}
	}
	
	public void showBanner()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidHandle.instance.obj.Call("AdsMogo_ShowBanner");
		}
	}
	
	public void hideBanner()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidHandle.instance.obj.Call("AdsMogo_HideBanner");
		}
	}
}
