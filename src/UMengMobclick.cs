/*
 * Forwards Umeng analytics events and online-parameter requests to the Java object held by
 * AndroidHandle; on other platforms these calls do nothing. SetConfigParams takes entries as
 * "key|value" strings, adds them to arrayList and copies the ad switches into PluginSave.
 * isEnableForKey reads that list, so every key reads as disabled until its entry has arrived.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Runtime.InteropServices;

public class UMengMobclick : MonoBehaviour {
	
	private static UMengMobclick _instance;
	public static UMengMobclick instance
	{
        get
        {
            if (_instance == null)
                _instance = new GameObject("UMengMobclick").AddComponent<UMengMobclick>();
            return _instance;
        }
	}
	
    [DllImport("__Internal")]
	public static extern void _onEvent(string eventId);
	
    [DllImport("__Internal")]
    public static extern void _onEventWithLabel(string eventId, string label);

    /// <summary>
    /// Keys matched against the entries passed to SetConfigParams.
    /// </summary>
    public struct UmengPluginsKey {
        public const string nKeyAdsmogoInsert = "adsmogoInsert";
        public const string nKeyAdsmogoBanner = "adsmogoBanner";
        public const string nKeyAdwoWebCPA = "adwoWebCPA";
        public const string nKeyVersion = "verifyVersion";
        public const string nKeyMobiSageRecommend = "MobiSageRecommend";
    }

    //动态在线参数
    private ArrayList arrayList = new ArrayList();

    /// <summary>
    /// One online parameter, with its key and value both kept as raw strings.
    /// </summary>
    public class UmengPlugins{
	    public string nKey;
	    public string nValue;
    }
	
	void Awake()
	{
		_instance = this;
       DontDestroyOnLoad(gameObject);

		// The online-config request is sent before checkUpdate runs.
		updateOnLineConfig();
		checkUpdate();
	}
	
	//强制升级
	public void checkUpdate(){
	}
	
	/**
	 * 获取在线参数
     * 0、 初始化
	 */
	private void updateOnLineConfig()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidHandle.instance.obj.Call("UM_updateOnLineConfig");
        }
	}
	
	public bool isEnableForKey(String key)
	{
        String param = GetConfigParamsForKey(key);
		
        // Only "1", "true", "True" and "TRUE" enable a key. Anything else, such as "tRue", "0" or
        // the "false" returned for a missing key, disables it.
        if (param.Equals("1")||param.Equals("true")|| param.Equals("True") || param.Equals("TRUE"))
        {
            return true;
        }
        else
        {
            return false;
        }
	}
	private String GetConfigParamsForKey(String key) {
        // A linear scan that returns the first match. Entries are only ever appended, so the
        // earliest value stored for a key is the one read.
        for (int i = 0; i < arrayList.Count; i++)
        {
            UmengPlugins plugins = (UmengPlugins)arrayList[i];
            if (plugins.nKey.Equals(key))
            {
                return plugins.nValue;
            }
        }
        // A missing key reads as "false", so switches that never arrived stay off.
        return "false";
    }
	
     /**
     * 设置在线参数
     */
    void SetConfigParams(string str)
    {
        Debug.Log("-------------SetConfigParams :"+str);
        // For example, "adsmogoBanner|1" gives the key adsmogoBanner and the value 1. Text with no
        // bar, or with more than one, is ignored.
        String[] arrStr = str.Split('|');
        if (arrStr.Length != 2) {
            return;
        }
        Debug.Log("-------------arrStr[0] :" + arrStr[0]);
        Debug.Log("-------------arrStr[1] :" + arrStr[1]);

        UmengPlugins plugins = new UmengPlugins();
        plugins.nKey = arrStr[0];
        plugins.nValue = arrStr[1];
        arrayList.Add(plugins);
        // Only these four keys are mirrored into PluginSave; any other key is just stored.
        if (plugins.nKey.Equals(UmengPluginsKey.nKeyAdsmogoBanner)) {
            PluginSave.instance.UMBanner = isEnableForKey(UmengPluginsKey.nKeyAdsmogoBanner);
        }
        else if (plugins.nKey.Equals(UmengPluginsKey.nKeyAdsmogoInsert)) {
            PluginSave.instance.UMInsert = isEnableForKey(UmengPluginsKey.nKeyAdsmogoInsert);
        }
        else if (plugins.nKey.Equals(UmengPluginsKey.nKeyAdwoWebCPA)) {
            PluginSave.instance.UMWebCPA = isEnableForKey(UmengPluginsKey.nKeyAdwoWebCPA);
        }
        else if (plugins.nKey.Equals(UmengPluginsKey.nKeyMobiSageRecommend)) {
            PluginSave.instance.UMRecommend = isEnableForKey(UmengPluginsKey.nKeyMobiSageRecommend);
        }
        
        // These checks run after every accepted entry. Once a switch is on, its init call repeats
        // for each later parameter.
        if(PluginSave.instance.UMInsert)
        {AdsMogoInsert.instance.initInsert();}
        
        if (PluginSave.instance.UMBanner)
        { AdsMogoBanner.instance.initBanner();}
    }
	
    /**
     * 统计点击事件
     */
	public void onEvent(String eventId)
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidHandle.instance.obj.Call("UM_OnEvent", eventId);
        }

	}
    public void onEvent(String eventId, int label)
    {
        // The integer label is sent as its decimal string through the string overload.
        onEvent(eventId, Convert.ToString(label));
    }
	
	public void onEvent(String eventId, String label)
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidHandle.instance.obj.Call("UM_OnEventWithLabel",eventId,label);
        }
	}
}
