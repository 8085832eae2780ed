/*
 * Holds plugin and rating flags in one struct, loaded from PlayerPrefs the first time instance is
 * read and written back on every property set. Booleans are stored as the integers 1 or 0. The
 * getters compare against 1, so any other stored value reads as false. Loading also starts the
 * insert and banner ad plugins when their flags are 1.
 */
using UnityEngine;

public class PluginSave
{
    private PluginData mPluginData;
    /// <summary>
    /// Created on first access to instance, so the ad setup in loadGameData runs at that moment.
    /// </summary>
    private static PluginSave _instance;

    public static PluginSave instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PluginSave();
            }
            return _instance;
        }
    }

    public struct PluginData //插件数据
    {
        public string nRatedVersion;
        public int nRated;
        public int nUMBanner;
        public int nUMInsert;
        public int nUMWebCPA;
        public int nUMRecommend;
    }

    private PluginSave()
    {
        loadGameData();
    }

    /// <summary>
    /// Loads game data.
    /// </summary>
    private void loadGameData()
    {
        mPluginData.nRatedVersion = PlayerPrefs.GetString("ratedVersion", "1.0.0");
        mPluginData.nRated = PlayerPrefs.GetInt("rated", 1);
        mPluginData.nUMBanner = PlayerPrefs.GetInt("UMBanner", 0);
        mPluginData.nUMInsert = PlayerPrefs.GetInt("UMInsert", 0);
        // These later reads overwrite the earlier ones with a default of 1, so with no saved key
        // both flags load as 1 and both ad plugins are set up.
        mPluginData.nUMBanner = PlayerPrefs.GetInt("UMBanner", 1);
        mPluginData.nUMInsert = PlayerPrefs.GetInt("UMInsert", 1);
        mPluginData.nUMWebCPA = PlayerPrefs.GetInt("UMWebCPA", 0);
        mPluginData.nUMRecommend = PlayerPrefs.GetInt("UMRecommend", 0);

        // Ads start only at load time; changing UMInsert or UMBanner later just saves the flag.
        if (mPluginData.nUMInsert == 1)
        {
            AdsMogoInsert.instance.initInsert();
        }
        if (mPluginData.nUMBanner == 1)
        {
            AdsMogoBanner.instance.initBanner();
        }
    }

    public string ratedVersion
    {
        get
        {
            return mPluginData.nRatedVersion;
        }
        set
        {
            mPluginData.nRatedVersion = value;
            // Each setter saves PlayerPrefs at once rather than waiting for the application to
            // quit.
            PlayerPrefs.SetString("ratedVersion", mPluginData.nRatedVersion);
            PlayerPrefs.Save();
        }
    }

    public bool rated
    {
        get
        {
            return mPluginData.nRated == 1;
        }
        set
        {
            // true stores 1 and false stores 0, matching the == 1 check in the getter.
            mPluginData.nRated = value ? 1 : 0;
            PlayerPrefs.SetInt("rated", mPluginData.nRated);
            PlayerPrefs.Save();
        }
    }

    public bool UMBanner
    {
        get
        {
            return mPluginData.nUMBanner == 1;
        }
        set
        {
            mPluginData.nUMBanner = value ? 1 : 0;
            PlayerPrefs.SetInt("UMBanner", mPluginData.nUMBanner);
            PlayerPrefs.Save();
        }
    }

    public bool UMInsert
    {
        get
        {
            return mPluginData.nUMInsert == 1;
        }
        set
        {
            mPluginData.nUMInsert = value ? 1 : 0;
            PlayerPrefs.SetInt("UMInsert", mPluginData.nUMInsert);
            PlayerPrefs.Save();
        }
    }

    public bool UMWebCPA
    {
        get
        {
            return mPluginData.nUMWebCPA == 1;
        }
        set
        {
            mPluginData.nUMWebCPA = value ? 1 : 0;
            PlayerPrefs.SetInt("UMWebCPA", mPluginData.nUMWebCPA);
            PlayerPrefs.Save();
        }
    }

    public bool UMRecommend
    {
        get
        {
            return mPluginData.nUMRecommend == 1;
        }
        set
        {
            mPluginData.nUMRecommend = value ? 1 : 0;
            PlayerPrefs.SetInt("UMRecommend", mPluginData.nUMRecommend);
            PlayerPrefs.Save();
        }
    }
}
