/*
 * Level-start prompt that sets the title and the start button's text in English or Chinese, and
 * sets the info text from FontController.
 */
using UnityEngine;

public class PromptWindow : MonoBehaviour {
    private const string buttonTxt_cn = "开 始";
    private const string buttonTxt_en = "Start";
    public UISprite _backGroundSprite;
    public UIButton _startButton;
    public UILabel _titleLabel;
    public UILabel _infoLabel;
    
    void Start () {
 
		// Every language other than English gets the Chinese texts.
		if (GameConfig.nLanguage == Language.English)
        {
            _titleLabel.text = "Level - " + GameConfig.nLevel;
			
            // Expects the button to have a direct child named "Label" that holds a UILabel.
            _startButton.transform.FindChild("Label").GetComponent<UILabel>().text = buttonTxt_en;
        }
        else
        {
            _titleLabel.text = "关卡 - " + GameConfig.nLevel;
            _startButton.transform.FindChild("Label").GetComponent<UILabel>().text = buttonTxt_cn;
        }
        _infoLabel.text = FontController.GetPromptInformation();
    }
	
	void Update () {
	
	}
}
