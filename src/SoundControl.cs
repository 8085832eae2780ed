/*
 * Plays short sound effects through NGUI, loading each clip from Resources on first use and
 * caching it. PlaySound first checks the sound setting in GameSave. It then gets the clip from
 * UpdateAudioClip and logs an error if the clip is missing. The cache is a static array indexed by
 * SoundEnum, so it is shared and survives the singleton being recreated. PlayerInPlaneSound picks
 * one of the InPlane values at random and follows the same path.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
	
    private static SoundControl _instance;
    public static SoundControl instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject("SoundControl").AddComponent<SoundControl>();
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

    }

    //存储的音频文件
    private static AudioClip[] _AudioClips = new AudioClip[(int)SoundEnum.Length];
	/**
	 * 播放
	 */
	public void PlaySound(SoundEnum _audio)
	{
        if (!GameSave.instance.sound)
            return;
        Debug.Log("PlayerSound:"+_audio);
        AudioClip clip = UpdateAudioClip(_audio);
        if (clip)
        {
            NGUITools.PlaySound(clip, 1);
        }
        else
        {
            Debug.LogError("audio = null" + _audio);
        }
	}

    //获取音频文件
    AudioClip UpdateAudioClip(SoundEnum _audio)
    {
        // Length marks the count of the enum, not a sound, and would index one past the end of the
        // array.
        if (_audio == SoundEnum.Length) return null;
        // A null slot means the clip is not loaded yet. A clip that failed to load stays null and
        // is looked up again on every call.
        if (_AudioClips[(int)_audio] == null)
        {
            AudioClip audioClip = null;
            switch (_audio)
            {
                case SoundEnum.Aperture:
                    audioClip = getAudioClip("Audio/Sound/Aperture");
                    break;
                case SoundEnum.Button:
                    audioClip = getAudioClip("Audio/Sound/Button");
                    break;
                case SoundEnum.GameOver:
                    audioClip = getAudioClip("Audio/Sound/GameOver");
                    break;
                case SoundEnum.Gem:
                    audioClip = getAudioClip("Audio/Sound/Gem");
                    break;
                case SoundEnum.InPlane_0:
                    audioClip = getAudioClip("Audio/Sound/InPlane_0");
                    break;
                case SoundEnum.InPlane_1:
                    audioClip = getAudioClip("Audio/Sound/InPlane_1");
                    break;
                case SoundEnum.InPlane_2:
                    audioClip = getAudioClip("Audio/Sound/InPlane_2");
                    break;
                case SoundEnum.LevelUp:
                    audioClip = getAudioClip("Audio/Sound/LevelUp");
                    break;
                case SoundEnum.Star:
                    audioClip = getAudioClip("Audio/Sound/Star");
                    break;
                default:
                    Debug.Log("！！！！！！！！！！！！！！没有枚举" + _audio + "的音效");
                    break;
            }
            // Even a null result is stored here; the next call treats it as not cached.
            _AudioClips[(int)_audio] = audioClip;
        }
        return _AudioClips[(int)_audio];
    }

    AudioClip getAudioClip(string path)
    {
        AudioClip clip=null;
        // The as cast gives null, rather than throwing, when the asset at the path is not an
        // AudioClip.
        clip = Resources.Load(path) as AudioClip;
        if (clip== null)
        {
            Debug.LogError("！！！！！！！！！！！！！！音效位置：" + path+"错误");
        }
        return clip;
    }

    //随机播放进飞机音效
    public void PlayerInPlaneSound()
    {
        int index =NGUITools.RandomRange(0, 3);
        // A result of 3 plays nothing; 0 to 2 are offsets from InPlane_0.
        if (index == 3) return;
        // This relies on InPlane_0, InPlane_1 and InPlane_2 being consecutive in SoundEnum. For
        // example, offset 2 gives InPlane_2.
        index = (int)SoundEnum.InPlane_0 + index;
        PlaySound((SoundEnum)index);
    }
}
