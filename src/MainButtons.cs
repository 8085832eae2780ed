/*
 * Handles the title screen's buttons through a singleton. OnButton matches the clicked object
 * against the assigned references and runs start, help, music or sound. Music and sound flip their
 * GameSave flags and refresh the button images, and music also pauses or resumes playback.
 */
using UnityEngine;

public class MainButtons : MonoBehaviour {
	
	#region const...
	
	const string soundOn	= "SoundOn";
	const string soundOff	= "SoundOff";
	const string musicOn	= "MusicOn";
	const string musicOff	= "MusicOff";
	
	#endregion
	#region Public...
	/// <summary>
	/// The start.
	/// </summary>
	public GameObject		_Start;
	/// <summary>
	/// The help.
	/// </summary>
	public GameObject 		_Help;
	/// <summary>
	/// The _ music.
	/// </summary>
	public UIImageButton 	_Music;
	/// <summary>
	/// The _ sound.
	/// </summary>
	public UIImageButton 	_Sound;
	
	#endregion
	private static MainButtons _instance;
    public static MainButtons instance 
	{
        get 
		{
            return _instance;
        }
    }
	
	void Awake () 
	{
		_instance = this;
		
		// Applies the saved flags at startup, which needs the GameSave and MusicControl instances
		// to exist before this Awake.
		updateMusic();
		updateSound();
	}
	
	/// <summary>
	/// Raises the button event.
	/// </summary>
	public void OnButton(GameObject clickbutton)
	{
		// Objects that match none of the references are ignored.
		if(clickbutton.Equals(_Start))
		{
			OnStart();
		}
		else if(clickbutton.Equals(_Help))
		{
			OnHelp();
		}
		else if(clickbutton.Equals(_Music.gameObject))
		{
			OnMusic();
		}
		else if(clickbutton.Equals(_Sound.gameObject))
		{
			OnSound();
		}
	}
	
	void OnStart()
	{
		MainUIManager.instance.showSpace();
	}
	
	void OnHelp()
	{
		GameTools.LoadLevel("level0-0");
	}
	
	void OnMusic()
	{
		Debug.LogWarning("OnMusic");
		
		GameSave.instance.music = !GameSave.instance.music;

		updateMusic();
	}
	
	void OnSound()
	{
		Debug.LogWarning("OnSound");
		
		GameSave.instance.sound = !GameSave.instance.sound;

		updateSound();
	}
	
	void updateMusic()
	{
		if(GameSave.instance.music)
		{
			GameTools.setButtonImages(_Music,musicOn);
			MusicControl.instance.ResumeMusic();
		}
		else
		{
			GameTools.setButtonImages(_Music,musicOff);
			MusicControl.instance.PauseMusic();
		}
		
		// 更新...
		_Music.target.spriteName = _Music.normalSprite;
	}
	
	void updateSound()
	{
		// Sound only changes the icon here; unlike music, no playback call is made.
		if(GameSave.instance.sound)
		{
			GameTools.setButtonImages(_Sound,soundOn);
		}
		else
		{
			GameTools.setButtonImages(_Sound,soundOff);
		}
		
		// 更新...
		_Sound.target.spriteName = _Sound.normalSprite;
	}
}
