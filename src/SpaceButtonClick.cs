/*
 * Forwards its click to the SpaceButtons singleton, passing its own GameObject to identify the
 * button.
 */
using UnityEngine;

public class SpaceButtonClick : MonoBehaviour {

    /// <summary>
	/// OnClick...
	/// </summary>
	void OnClick()
	{				
		SpaceButtons.instance.OnButton(this.gameObject);
	}

}
