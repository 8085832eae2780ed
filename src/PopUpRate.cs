/*
 * Decides whether to show a rating prompt and records which app version was rated, with one
 * instance kept alive across scenes. isRated only counts a rating when both the stored flag and
 * the stored version in PluginSave match the current version, so changing the version with
 * setVersion makes prompts possible again. isOpenRate is the gate: it counts calls, and only
 * odd-numbered calls roll a chance.
 */
using UnityEngine;
using System.Runtime.InteropServices;  

public class PopUpRate : MonoBehaviour {

    private int _RateCount = 0;//评分次数
    private static PopUpRate _instance;
    public static PopUpRate instance {
        get {
            if(_instance == null) {
                // Creates a host object on first access; when its Awake runs, it stores the same
                // component again.
                _instance = new GameObject("PopUpRate").AddComponent<PopUpRate>();
            }
            return _instance;
        }
    }
	
    [DllImport("__Internal")]
    private static extern void _openRate();  
   
    
    [DllImport("__Internal")]
    private static extern void _openOnLineLink();
    //当前版本
    string _curVersion = "1.0.1";
    
    void Awake() {
        _instance = this;
       DontDestroyOnLoad(gameObject);
    }
	
    public void openOnLineLink() {

    }


    //弹出评星界面
    public void openRate() {
        if(isRated())
        { return; }

    }

    //是否弹框提示评价
    public bool isRated() {
        string ratedVersion = PluginSave.instance.ratedVersion;
        // Both conditions must hold, so a rated flag left from an older version does not count.
        if( (_curVersion.Equals(ratedVersion) && PluginSave.instance.rated) ) {
            return true;
        }
        return false;
    }

	public void Rated(string rate) {
        Debug.Log("**************************** Rated  version = " + _curVersion);
        // Repeated calls for an already rated version change nothing.
        if( isRated() ) 
            return;
        PluginSave.instance.rated = true;
        PluginSave.instance.ratedVersion = _curVersion;

    }
    

    public void setVersion(string version){
        Debug.Log("设置当前版本 = " + version);
        _curVersion = version;

    }

    public string getVerison(){
        return _curVersion;
    }

    public bool isOpenRate(){
        // Players below level 3 are never prompted, and the call counter does not advance for
        // them.
        if(GameConfig.nLevel<3)
        {return false;}

        bool isOpenRate = false;
        if( !instance.isRated() ) {
            _RateCount++;
            // Calls 1, 3 and 5 roll, while calls 2 and 4 are skipped. The integer
            // Random.Range(0,3) gives 0, 1 or 2, and only 0 passes, so about one call in six opens
            // the prompt.
            if(_RateCount%2!=0)
            {
                int count = Random.Range(0,3);
                if(count%3==0)
                {isOpenRate = true;}
            }
        }
        return isOpenRate;
    }
}
