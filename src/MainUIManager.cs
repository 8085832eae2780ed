/*
 * Owns the menu scene's panels through a singleton. Start hides the missions and door panels and
 * opens either the title or the space panel. Moves between the title and space panels go through
 * the door transition. The missions layer opens over the space panel, whose buttons are disabled
 * until it closes.
 */
using UnityEngine;

public class MainUIManager : MonoBehaviour
{
	public enum UIState
	{
		Cover,
	}
	
	/// <summary>
	/// This is static, so the choice survives scene loads; false opens the menu on the space panel
	/// instead of the title.
	/// </summary>
	public static bool _MainUI = true;
	
	public	MainScene		_MainScene;
	public  SpacePanel		_SpaceScene;
	public	MissionsScene	_MissionScene;
	public  DoorScene		_DoorScene;
	
	private static MainUIManager _instance;
    public static MainUIManager instance 
	{
        get 
		{
            return _instance;
        }
    }
	
	void Awake () 
	{
		_instance = this;
		
		  // Activating every panel lets any inactive one run its Awake, which sets singletons such
		  // as DoorScene.instance, before Start chooses what stays visible.
		  _MainScene.gameObject.SetActive(true);
		_MissionScene.gameObject.SetActive(true);
		 _SpaceScene.gameObject.SetActive(true);
	 	  _DoorScene.gameObject.SetActive(true);
	}
	
	// Use this for initialization
	void Start () 
	{
		// 播放音乐...
		MusicControl.instance.PlayMusic(MusicEnum.MenuMusic);
			
		    _MissionScene.gameObject.SetActive(false);	
			  _DoorScene.gameObject.SetActive(false);	
		
		if(_MainUI)
		{
				    _MainScene.gameObject.SetActive(true);	
				   _SpaceScene.gameObject.SetActive(false);
				  
			   _MainScene.showLayer();
		}
		else
		{
					_MainScene.gameObject.SetActive(false);	
				   _SpaceScene.gameObject.SetActive(true);
				  
			 _SpaceScene.showLayer();
			 _SpaceScene.updateText();
		}
		
		Debug.Log("_MissionScene = "+_MissionScene.gameObject.name);
	}
	
	public void showSpace()
	{
		DoorScene.instance.startDoorAnimation(_MainScene.gameObject,_SpaceScene.gameObject);
	}
	
	public void showMainLayer()
	{
		DoorScene.instance.startDoorAnimation(_SpaceScene.gameObject,_MainScene.gameObject);
	}
	
	public void showMissions()
	{
		// Space buttons are disabled while missions are open, and updateButtons refreshes their
		// sprites to match.
		GameTools.setButtonsEnable(_SpaceScene.gameObject,false,false);
		SpaceButtons.instance.updateButtons();
		
		_MissionScene.showLayer();
	}
	
	public void hideMussions()
	{
		_MissionScene.hideLayer();
		
		
		GameTools.setButtonsEnable(_SpaceScene.gameObject,true,false);
		SpaceButtons.instance.updateButtons();
		
		_SpaceScene.backToSpace();
	}
}
