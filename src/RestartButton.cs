using UnityEngine;

/// <summary>
/// Restart button that reloads the current level's scene, whose name is built from
/// GameConfig.nLevel.
/// </summary>
public class RestartButton : MyUIButton {
	// Use this for initialization
	void Start () 
	{

		base.Start();
		EnglishName ="RESTART";
		ChineseName = "重玩";
		setLabelText();
	}
	
	void Update () {
	
	}
	
	void OnClick()
	{
		
		base.OnClick();
		Debug.Log("RestartButton OnClick~~~~~~~!!!");
		Restart();
	}
	
	private void Restart()
	{
		Debug.Log("The game need to start anew!");
		string levelName = "level";
		int index = GameConfig.nLevel;
		// Level 0 gives "level0-0", levels 1 to 9 get a leading zero such as "level05", and 10
		// upward use the number as it is, such as "level12".
		if(index < 10) {
			if(index == 0) {
				levelName += "0-" + index;
			}else{
				levelName += "0" + index;
			}
		} else {
			levelName += index.ToString();
		}
		
        Debug.Log("levelName" + levelName);
		Application.LoadLevel(levelName);

	}
}
