/*
 * A MyUIButton labelled TUTORIAL or 教    学 that loads the level0-0 scene when clicked, the same
 * scene MainButtons opens for help.
 */
using UnityEngine;

public class TutorialButton : MyUIButton {

	// Use this for initialization
	new void Start () {
		base.Start();
		
		EnglishName = "TUTORIAL";
		ChineseName = "教    学";
		setLabelText();
	}
	
	/// <summary>
	/// OnClick...
	/// </summary>
	new void OnClick()
	{
		base.OnClick();

		Debug.Log("TutorialButton OnClick~~~~~~~!!!");
		
		Application.LoadLevel("level0-0");
	}
}
