/*
 * Forwards its click to the MainButtons singleton, passing its own GameObject to identify the
 * button.
 */
using UnityEngine;

public class MainButtonClick : MonoBehaviour {
    /// <summary>
	/// OnClick...
	/// </summary>
	void OnClick()
	{				
		MainButtons.instance.OnButton(this.gameObject);
	}
}
