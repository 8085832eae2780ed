/*
 * A base for labelled buttons. Start caches the UIButton, its tween target sprite and the child
 * Label, and setLabelText writes the English or Chinese name to that label according to
 * GameConfig.nLanguage.
 */
using UnityEngine;


public class MyUIButton : MonoBehaviour
{

    #region  Properties
    public UISprite backgroundSprite;
    private UIButton _uiButton;

    public string buttonOn = string.Empty;
    public string buttonOff = string.Empty;

    //Title
    public string EnglishName = string.Empty;
    public string ChineseName = string.Empty;
    private UILabel _lable;
    #endregion
	
    protected void Start()
    {
        _uiButton = this.GetComponent<UIButton>();
        backgroundSprite = _uiButton.tweenTarget.GetComponent<UISprite>();
        // This requires a child named Label with a UILabel, and setLabelText must not run before
        // Start has cached it.
        _lable = this.transform.FindChild("Label").GetComponent<UILabel>();


    }
    protected void setLabelText()
    {
        if (GameConfig.nLanguage == Language.English) 
		{
            _lable.text = EnglishName;
        }  
		else
		{
			_lable.text = ChineseName;
		}
    }
	
	protected void setLabelText(string text)
	{
		// Stores the text in the name field for the current language and leaves the other
		// unchanged.
		if (GameConfig.nLanguage == Language.English) 
		{
			EnglishName = text;
            _lable.text = EnglishName;
        } 
		else
		{
			ChineseName = text;
			_lable.text = ChineseName;
		}
	}

    /// <summary>
    /// OnClick...
    /// </summary>
    protected void OnClick()
    {
        Debug.Log("OnClick MyUIButton ~~~~~~!!!!!");
    }
}
