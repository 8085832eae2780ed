// Stand-in for the EasyTouch plug-in's on-screen button (EasyButton).
using System.Collections.Generic;
using UnityEngine;

// Placed in a scene with its buttonName; the host presses and releases it, its Update raises the events.
// A button whose isActivated is false raises nothing.
public class EasyButton : MonoBehaviour
{
	public delegate void ButtonDownHandler(string buttonName);
	public delegate void ButtonPressHandler(string buttonName);
	public delegate void ButtonUpHandler(string buttonName);

	public static event ButtonDownHandler On_ButtonDown;
	public static event ButtonPressHandler On_ButtonPress;
	public static event ButtonUpHandler On_ButtonUp;

	public string buttonName = "Button";
	public bool isActivated = true;
	public bool isUseCD;
	public float w = 1f;   // cool-down fill, 0..1, drawn over the button when isUseCD
	bool held, wasHeld;

	static readonly List<EasyButton> live = new List<EasyButton>();

	void OnEnable() { live.Add(this); }
	void OnDisable() { live.Remove(this); held = wasHeld = false; }

	// Host hook: down = finger on the button, false = finger lifted.
	public static void HostPress(string name, bool down)
	{
		foreach (EasyButton b in live) if (b.buttonName == name) { b.held = down; return; }
		Debug.LogWarning("EasyButton: no button named " + name);
	}

	void Update()
	{
		bool was = wasHeld;
		wasHeld = held;
		if (!isActivated) return;
		if (held && !was) { if (On_ButtonDown != null) On_ButtonDown(buttonName); }
		else if (held) { if (On_ButtonPress != null) On_ButtonPress(buttonName); }
		else if (was && On_ButtonUp != null) On_ButtonUp(buttonName);
	}
}
