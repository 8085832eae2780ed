/*
 * Shows or hides the tutorial end panel. It fills the title sprite, button captions and info text
 * in Chinese when GameConfig.nLanguage is Chinese, and in English for any other language.
 */
using UnityEngine;

public class TutorialLayer : MonoBehaviour
{
    private const string titleSprite_cn = "tutorial_cn_txt";
    private const string titleSprite_en = "tutorial_txt";

    private const string startButtonTxt_cn = "开始";
    private const string startButtonTxt_en = "Start";

    private const string practiceButtonTxt_cn = "练习";
    private const string practiceButtonTxt_en = "Practice";


	public UIButton _closeButton;
	public UIButton _practiceButton;
	public UIButton _startButton;
	public UISprite _titleSprite;
	public UILabel _infoLabel;

	public void Show()
	{
        if (GameConfig.nLanguage == Language.Chinese)
        {
            _titleSprite.spriteName = titleSprite_cn;
            // Each button is expected to have a child named Label holding a UILabel; FindChild
            // returns null otherwise.
            _startButton.transform.FindChild("Label").GetComponent<UILabel>().text = startButtonTxt_cn;
            _practiceButton.transform.FindChild("Label").GetComponent<UILabel>().text = practiceButtonTxt_cn;
        }
        else
        {
            _titleSprite.spriteName = titleSprite_en;
            _startButton.transform.FindChild("Label").GetComponent<UILabel>().text = startButtonTxt_en;
            _practiceButton.transform.FindChild("Label").GetComponent<UILabel>().text = practiceButtonTxt_en;
        }

		_infoLabel.text = FontController.GetTeachEndText();

		SetSpriteEnabled(true);
	}

	public void Hide()
	{
		SetSpriteEnabled(false);
	}

	void SetSpriteEnabled(bool b)
	{
		// Showing and hiding toggle the whole GameObject, so the panel's children go with it.
		gameObject.SetActive(b);
	}
}
