/*
 * Toggles its button's background sprite between sound_on and sound_off on each click, changing
 * only the picture.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	
    #region  Properties

    string buttonOn;
    string buttonOff;
    public UISprite backgroundSprite;
    #endregion
	
    // Use this for initialization
    void Start()
    {
        buttonOn = "sound_on";
        buttonOff = "sound_off";

        backgroundSprite = this.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>();
    }
	
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// OnClick...
    /// </summary>
    void OnClick()
    {
        // Any sprite name other than sound_on counts as off, so a click from an unrecognised name
        // sets sound_on.
        if (backgroundSprite.spriteName == buttonOn)
        {
            backgroundSprite.spriteName = buttonOff;
        }
        else
        {
            backgroundSprite.spriteName = buttonOn;
        }
    }
}
