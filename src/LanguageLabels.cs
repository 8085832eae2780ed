/*
 * Sets a label's text in Awake from two parallel arrays indexed by the enum value, picking Chinese
 * or English from GameConfig.nLanguage.
 */
using UnityEngine;

public class LanguageLabels : MonoBehaviour {
	public enum LanguageLabel
	{
		Start = 0,
		Tutorial,
		Resume,
		Retry,
		Quit,
        Next,
		Warn,
		LandingFail,
		/// <summary>
		/// Num counts the real labels and is never shown; each array must list one string for every
		/// value before it, in enum order.
		/// </summary>
		Num,
	}
	public LanguageLabel _LanguageLabel;
	
	private string[] nChinese = {
		"开始",
		"教学",
		"继续",
		"重玩",
		"退出",
        "下一关",
		"禁止停入（请按规定路线飞行）",
		"任务失败，请将直升机停入机位",}; 
	private string[] nEnglish = {
		"Start",
		"Tutorial",
		"Resume",
		"Retry",
		"Quit",
        "Next",
		"No Stopping(Please flight designated routes)",
		"Game Fail(Must be aircraft parked in designated parking). ",}; 
	
	void Awake()
	{
		UILabel label = this.gameObject.GetComponent<UILabel>();
		// Labels set to Num or beyond are left unchanged.
		if(label && _LanguageLabel < LanguageLabel.Num)
		{
			if(GameConfig.nLanguage == Language.Chinese)
			{
				label.text = nChinese[(int)_LanguageLabel];
			}
			else
			{
				label.text = nEnglish[(int)_LanguageLabel];
			}
		}
	}
}
