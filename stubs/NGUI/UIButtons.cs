// Stand-in for the NGUI plug-in's buttons: UIButton, UIImageButton and UIButtonMessage.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;

	void Awake() { if (tweenTarget == null) tweenTarget = gameObject; }
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;

	// Enabled means the button's collider is there and enabled; changing it swaps the target's sprite.
	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return c != null && c.enabled; }
		set
		{
			Collider c = GetComponent<Collider>();
			if (c == null || c.enabled == value) return;
			c.enabled = value;
			UpdateImage();
		}
	}

	void OnEnable()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		UpdateImage();
	}

	void UpdateImage()
	{
		if (target == null) return;
		target.spriteName = isEnabled ? normalSprite : disabledSprite;
		target.MakePixelPerfect();
	}

	void OnPress(bool pressed)
	{
		if (target == null || !isEnabled) return;
		if (pressed) { target.spriteName = pressedSprite; target.MakePixelPerfect(); }
		else UpdateImage();
	}
}

// The editor's wiring of a click to a method: OnClick sends functionName to target (its own object by
// default), with the clicked object as the argument.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool includeChildren;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (!includeChildren) { target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); return; }
		foreach (Transform t in target.GetComponentsInChildren<Transform>())
			t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
