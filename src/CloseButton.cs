/*
 * Closes the missions layer on click by calling hideMussions on the shared MainUIManager.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour 
{
	/// <summary>
	/// OnClick...
	/// </summary>
	void OnClick()
	{
		MainUIManager.instance.hideMussions();
	}
}
