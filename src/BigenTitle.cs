/*
 * Fills the title label with the current level number and the info label with prompt text from
 * FontController, choosing the title prefix by the configured language once at Start.
 */
using UnityEngine;

public class BigenTitle : MonoBehaviour {
    public UILabel titleLabel;
    public UILabel infoLabel;

	void Start () {
        infoLabel.text = FontController.GetPromptInformation();

        // Any language other than English gets the Chinese prefix.
        if (GameConfig.nLanguage == Language.English)
        {
            titleLabel.text = "Level:" + GameConfig.nLevel;
        }
        else
        {
            titleLabel.text = "关卡:" + GameConfig.nLevel;
        }

	}
	
	void Update () {
	
	}
}
