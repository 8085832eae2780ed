/*
 * Shows or hides the title-screen elements as a group. showLayer also activates this object, while
 * hideLayer leaves it active and only hides the referenced children.
 */
using UnityEngine;

public class MainScene : MonoBehaviour
{	
	#region Public...
	/// <summary>
	/// 标题...
	/// </summary>
	public GameObject	_Title;
	/// <summary>
	/// 飞机标题...
	/// </summary>
	public GameObject	_Title3D;
	/// <summary>
	/// 开始按钮...
	/// </summary>
	public GameObject	_Start;
	/// <summary>
	/// 帮助按钮...
	/// </summary>
	public GameObject	_Tutorial;
	/// <summary>
	/// 音乐按钮...
	/// </summary>
	public GameObject	_Music;
	/// <summary>
	/// 声音按钮...
	/// </summary>
	public GameObject	_Sound;

	#endregion
	
	/// <summary>
	/// DoorScene.changePanelByDoor and MainUIManager.Start call this when the title becomes the
	/// visible panel.
	/// </summary>
	public void showLayer()
	{		
		this.gameObject.SetActive(true);
		
		 _Title.SetActive(true);
		_Title3D.SetActive(true);
		    _Start.SetActive(true);
		 _Tutorial.SetActive(true);
		    _Music.SetActive(true);
		    _Sound.SetActive(true);
		
       
	}
	
	public void hideLayer()
	{	   
		 _Title.SetActive(false);
		_Title3D.SetActive(false);
		    _Start.SetActive(false);
		 _Tutorial.SetActive(false);
		    _Music.SetActive(false);
		    _Sound.SetActive(false);
		
      
	}
}
