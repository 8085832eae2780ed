/*
 * A level-select layer that refreshes every LevelButton from save data before it is shown.
 */
using UnityEngine;

public class MissionsScene : MonoBehaviour 
{
	#region Public...

	/// <summary>
	/// The level buttons.
	/// </summary>
	public LevelButton[] _LevelButtons = new LevelButton[GameConfig.nLevelMax];

	#endregion
	
	void Awake()
	{
		AdColony adColony = AdColony.instance;
	}

	void OnGUI()
	{
	}
	
	public void showLayer()
	{
		updateAll();
		
		this.gameObject.SetActive(true);
	}
	
	public void hideLayer()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Updates the level buttons.
	/// </summary>
	public void updateAll()
	{
		// Each button gets its level from its array index, so _LevelButtons must hold at least
		// nLevelMax entries in level order.
		for(int i = 0;i < GameConfig.nLevelMax;i++)
		{
			_LevelButtons[i]._iLevel = i;
			_LevelButtons[i].updateState();
		}
	}
}
