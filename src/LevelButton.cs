/*
 * Shows one level's button in the level grid from GameSave data for the current space. Unlocked
 * and passed levels show their number and three stars. Any other state hides both and shows a
 * video or lock image depending on AdColony. A click either plays the video for a locked level or
 * loads the level's scene.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour 
{
	#region const...
	const string UNLOCK			= "LevelNormal";
	const string LOCK			= "LevelLock";
	const string VEDIO			= "LevelVedio";
	
	const string STAR_ON		= "StarOn";
	const string STAR_OFF		= "StarOff";
	#endregion
	
	#region Public...
	/// <summary>
	/// The _ label.
	/// </summary>
	public UILabel 		_Label;
	/// <summary>
	/// The _ stars.
	/// </summary>
	public UISprite[] 	_Stars;
	/// <summary>
	/// The _ image button.
	/// </summary>
	public UIImageButton _ImageButton;
	/// <summary>
	/// The _ level.
	/// </summary>
	public int 				_iLevel;
	
	#endregion
	/// <summary>
	/// Updates the state.
	/// </summary>
	public void updateState()
	{
		switch(GameSave.instance.getLevelState(GameConfig.nSpace,_iLevel))
		{
		case LevelState.UnLock:
			// Labels are 1-based, so _iLevel 0 shows 1.
			_Label.text = string.Empty+(_iLevel+1);
			GameTools.setButtonImages(_ImageButton,UNLOCK);
			_ImageButton.isEnabled = true;
			    _ImageButton.target.depth = 2;
				
					   _Label.depth = 3;
			
			// This assumes _Stars holds at least three sprites.
			for(int i = 0; i < 3; i++)
			{
				_Stars[i].enabled   = true;
				_Stars[i].spriteName = STAR_OFF;
			}
		break;
		case LevelState.Pass:  
			_Label.text = string.Empty+(_iLevel+1);
			GameTools.setButtonImages(_ImageButton,UNLOCK);
			_ImageButton.isEnabled = true;
			  _ImageButton.target.depth = 2;
				
					   _Label.depth = 3;
		
			for(int i = 0; i < 3; i++)
			{
				_Stars[i].enabled    = true;
				
				// Stars light by index, so a saved count of 2 turns on stars 0 and 1 and leaves
				// star 2 off.
				if(i < GameSave.instance.getStar(GameConfig.nSpace,_iLevel))
				{
					_Stars[i].spriteName = STAR_ON;
				}
				else
				{
					_Stars[i].spriteName = STAR_OFF;
				}
			}
		break;
		default:
			_Label.text = string.Empty;
			 // The image is raised above the label for states that show no number.
			 _ImageButton.target.depth = 3;
				
					   _Label.depth = 2;
		
			for(int i = 0; i < 3; i++)
			{
				_Stars[i].enabled  = false;
			}
					
			// A locked level stays clickable only when AdColony reports an available video.
			if(AdColony.instance.haveAudio)
			{
				GameTools.setButtonImages(_ImageButton,VEDIO);
				_ImageButton.isEnabled = true;
			}
			else
			{
				GameTools.setButtonImages(_ImageButton,LOCK);
				_ImageButton.isEnabled = false;
			}
		break;
		}
	}
	
	/// <summary>
	/// OnClick...
	/// </summary>
	public void OnClick()
	{
		// nLevel is set before the check, so the selection is recorded even when only the video
		// plays.
		GameConfig.nLevel = _iLevel;
		
		if(GameSave.instance.getLevelState(GameConfig.nSpace,GameConfig.nLevel) == LevelState.Lock)
		{
			AdColony.instance.playAudio();
		}
		else 
		{
			GameTools.LoadLevel(SceneName.nGameLevel(GameConfig.nSpace,GameConfig.nLevel));
		}
	}
}
