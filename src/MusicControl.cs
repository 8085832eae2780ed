/*
 * Plays one looping background track at a time from clips loaded out of Resources, honouring the
 * music setting in GameSave. MusicEnum.Length marks that no track is selected; StopMusic sets it,
 * and so do the guards in PlayMusic and ResumeMusic. PauseMusic keeps the selected track, so
 * ResumeMusic can start it again, as AdColony does around video playback.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour
{
    private AudioSource _MusicSource;
    private static MusicControl _instance;
    /// <summary>
    /// One slot per MusicEnum value before Length, indexed by the enum's integer value.
    /// </summary>
    private AudioClip[] _AudioClip = new AudioClip[(int)MusicEnum.Length];
    private MusicEnum _AudioEnum = MusicEnum.Length;

    public static MusicControl instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("MusicControl").AddComponent<MusicControl>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        if (_MusicSource == null)
        {
            _MusicSource = gameObject.AddComponent<AudioSource>();
        }
        _MusicSource.playOnAwake = false;
        _MusicSource.loop = true;

        // Only the menu and game slots are filled; a missing resource leaves a null clip and logs
        // an error.
        _AudioClip[(int)MusicEnum.MenuMusic] = getAudioClip("Audio/Music/Menu");
        _AudioClip[(int)MusicEnum.GameMusic] = getAudioClip("Audio/Music/Game");
    }

    public void updateMusic(MusicEnum audioEnum)
    {
        if (GameSave.instance.music)
        {
            PlayMusic(audioEnum);
        }
        else
        {
            StopMusic();
        }
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="audioenum"></param>
    public void PlayMusic(MusicEnum audioenum)
    {
        if (!GameSave.instance.music)
        {
            _AudioEnum = MusicEnum.Length;
            return;
        }
        // Asking for the track already selected returns early, so that track is not restarted.
        if (audioenum == _AudioEnum)
        {
            return;
        }
        // Length is not a real track and would index past the clip array.
        if (audioenum == MusicEnum.Length)
        {
            return;
        }
        _AudioEnum = audioenum;
        _MusicSource.Stop();
        _MusicSource.clip = _AudioClip[(int)audioenum];
        _MusicSource.volume = 1f;
        _MusicSource.Play();
    }

    /// <summary>
    /// 暂停音乐
    /// </summary>
    public void PauseMusic()
    {
        if (_MusicSource.isPlaying)
        {
            _MusicSource.Pause();
        }
    }

    /// <summary>
    /// 继续音乐
    /// </summary>
    public void ResumeMusic()
    {
        // Nothing resumes when music is turned off or no track is selected, for example after
        // StopMusic.
        if (!GameSave.instance.music || _AudioEnum == MusicEnum.Length)
        {
            _AudioEnum = MusicEnum.Length;
            return;
        }
        _MusicSource.clip = _AudioClip[(int)_AudioEnum];
        _MusicSource.volume = 1f;
        _MusicSource.Play();
    }

    /// <summary>
    /// 关闭音乐
    /// </summary>
    public void StopMusic()
    {
        if (_MusicSource.isPlaying)
        {
            _MusicSource.Stop();
        }
        _AudioEnum = MusicEnum.Length;
    }

    private AudioClip getAudioClip(string path)
    {
        AudioClip audioClip = null;
        audioClip = Resources.Load(path) as AudioClip;
        if (audioClip == null)
        {
            Debug.LogError("！！！！！！！！！！！！！！音乐位置：" + path + "错误");
        }
        return audioClip;
    }
}
