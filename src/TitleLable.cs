/*
 * Shows a label with the localized tutorial text for a TeachText step, stepping through the steps
 * in enum order.
 */
using UnityEngine;

public class TitleLable : MonoBehaviour 
{
	public UILabel _label;
	public TeachText _teachText;

	public bool NextTeach()
	{
		_teachText ++;

		// Past TEACH_Max it returns false without changing the text.
		if( _teachText > TeachText.TEACH_Max )
		{
			return false;
		}

		SetText(_teachText);
		Show();

		return true;
	}

	public void Show(TeachText teach)
	{
		_teachText = teach;
		SetText(teach);
		Show();
	}

	void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetText(TeachText teach)
	{
		_label.text = FontController.GetTeachText(teach);
	}
}
