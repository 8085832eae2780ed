/*
 * Bridges a rewarded video flow between the game and the Android activity. Requests go out through
 * AndroidHandle, and results come back through the public callback methods. Those callbacks set
 * the shared flags, pause or resume music through MusicControl, and unlock a level through
 * GameSave. Off Android, receiveAudio does nothing and playAudio calls the start callback
 * directly.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AdColony : MonoBehaviour
{
    private bool _HaveAudio;
    private bool _AudioPlaying;
    private static AdColony _instance;

    public static AdColony instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AdColony").AddComponent<AdColony>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // Awake takes over the singleton, so a copy placed in a scene or one made by the getter
        // becomes the instance, and it asks for a video at once.
        _instance = this;
        DontDestroyOnLoad(gameObject);
        receiveAudio();
    }

    public bool haveAudio
    {
        get
        {
            return _HaveAudio;
        }
    }

    public bool isPlaying
    {
        get
        {
            return _AudioPlaying;
        }
    }

    [DllImport("__Internal")]
    private static extern void _receiveAudio();

    [DllImport("__Internal")]
    private static extern void _playAudio();

    public void receiveAudio()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidHandle.instance.obj.Call("AD_receiveAudio");
        }
    }

    public void playAudio()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidHandle.instance.obj.Call("AD_playAudio");
        }
        else
        {
            callbackStartPlayingAudio();
        }
    }

    public void callbackReceiveSuccessful()
    {
        Debug.Log("接收完成回调 callbackReceiveSuccessful");
        _HaveAudio = true;
        // Refreshes the mission screen only while MainScene is loaded.
        if (Application.loadedLevelName.Equals("MainScene"))
        {
            MainUIManager.instance._MissionScene.updateAll();
        }
    }

    public void callbackStartPlayingAudio()
    {
        Debug.Log("开始播放视频回调 callbackStartPlayingAudio");
        MusicControl.instance.PauseMusic();
        _AudioPlaying = true;
    }

    public void callbackFinishPlayAudio()
    {
        Debug.Log("成功播放视频回调 callbackFinishPlayAudio");
        MusicControl.instance.ResumeMusic();
        // Unlocks the level named by GameConfig.nSpace and nLevel, then refreshes the mission
        // screen so it shows the unlock.
        GameSave.instance.setUnLock(GameConfig.nSpace, GameConfig.nLevel);
        GameSave.instance.addUnLockByAdcolony();
        MainUIManager.instance._MissionScene.updateAll();
        _AudioPlaying = false;
    }
}
