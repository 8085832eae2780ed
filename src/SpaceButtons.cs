/*
 * Handles the space panel's Menu and Start buttons through a singleton. Menu returns to the title
 * through the door transition, and Start opens the missions layer.
 */
using UnityEngine;

public class SpaceButtons : MonoBehaviour {
	
	#region Public...
	/// <summary>
	/// The menu.
	/// </summary>
	public UIImageButton 	_Menu;
	/// <summary>
	/// The start.
	/// </summary>
	public UIImageButton 	_Start;

	#endregion
	private static SpaceButtons _instance;
    public static SpaceButtons instance 
	{
        get 
		{
            return _instance;
        }
    }
	
	void Awake () 
	{
		_instance = this;
	}
	
	/// <summary>
	/// Raises the button event.
	/// </summary>
	public void OnButton(GameObject clickbutton)
	{
		if(clickbutton.Equals(_Start.gameObject))
		{
			OnStart();
		}
		else if(clickbutton.Equals(_Menu.gameObject))
		{
			OnMenu();
		}
		
	}
	
	void OnMenu()
	{
		MainUIManager.instance.showMainLayer();
	}
	
	void OnStart()
	{
		MainUIManager.instance.showMissions();
	}
	
	/// <summary>
	/// Updates the buttons.
	/// </summary>
	public void updateButtons()
	{		
		// Only _Menu's enabled flag is read and both buttons take the matching sprite, so the two
		// are expected to be enabled together.
		if(_Menu.isEnabled)
		{
			_Menu.target.spriteName = _Menu.normalSprite;
			_Start.target.spriteName = _Start.normalSprite;
		}
		else
		{
			_Menu.target.spriteName = _Menu.disabledSprite;
			_Start.target.spriteName = _Start.disabledSprite;
		}
	}
}
