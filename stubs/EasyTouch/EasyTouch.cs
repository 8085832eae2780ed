// Stand-in for the EasyTouch plug-in's touch manager (EasyTouch) and its event data (Gesture).
using System.Collections.Generic;
using UnityEngine;

public class Gesture
{
	public int fingerIndex = -1;
	public int touchCount;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaPinch;

	// guiRect: the rect is in GUI coordinates (y down from the top of the screen).
	public bool IsInRect(Rect rect, bool guiRect = false)
	{
		if (guiRect) rect = new Rect(rect.x, Screen.height - rect.y - rect.height, rect.width, rect.height);
		return rect.Contains(position);
	}
}

// Placed in a scene, it turns the host's touches into events, each frame in its Update.
// Touch start/down/up reach every listener (the on-screen controls test their own rects); a finger
// that began inside a reserved area (GUI rects of those controls) raises no swipe events.
public class EasyTouch : MonoBehaviour
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void SwipeStartHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);
	public delegate void PinchInHandler(Gesture gesture);
	public delegate void PinchOutHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;
	public static event SwipeStartHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeEndHandler On_SwipeEnd;
	public static event PinchInHandler On_PinchIn;
	public static event PinchOutHandler On_PinchOut;

	class Finger { public Vector2 pos, last; public bool began, ended, swiping, reserved; }

	static readonly List<EasyTouch> live = new List<EasyTouch>();
	readonly SortedDictionary<int, Finger> fingers = new SortedDictionary<int, Finger>();
	readonly List<Rect> reservedAreas = new List<Rect>();
	readonly List<KeyValuePair<bool, float>> pinches = new List<KeyValuePair<bool, float>>();   // (outward, delta)

	static EasyTouch Instance { get { return live.Count > 0 ? live[0] : null; } }

	void OnEnable() { live.Add(this); }
	void OnDisable() { live.Remove(this); fingers.Clear(); pinches.Clear(); }

	public static int GetTouchCount() { EasyTouch et = Instance; return et != null ? et.fingers.Count : 0; }
	public static void AddReservedArea(Rect rect) { EasyTouch et = Instance; if (et != null) et.reservedAreas.Add(rect); }
	public static void RemoveReservedArea(Rect rect) { EasyTouch et = Instance; if (et != null) et.reservedAreas.Remove(rect); }

	// Host hook. phase: "start" puts the finger down at pos, "down" holds it (moved to pos), "up" lifts it at pos.
	public static void HostTouch(string phase, int finger, Vector2 pos)
	{
		EasyTouch et = Instance;
		if (et == null) { Debug.LogWarning("EasyTouch: no EasyTouch in the scene"); return; }
		Finger f;
		et.fingers.TryGetValue(finger, out f);
		switch (phase)
		{
			case "start":
				f = new Finger { pos = pos, last = pos, began = true };
				et.fingers[finger] = f;
				break;
			case "down":
				if (f == null) { HostTouch("start", finger, pos); return; }
				f.pos = pos;
				break;
			case "up":
				if (f == null) return;
				f.pos = pos;
				f.ended = true;
				break;
			default:
				throw new System.ArgumentException("touch phase must be start, down or up: " + phase);
		}
	}

	// Host hook. outward = false: fingers pinch in, On_PinchIn; outward = true: they spread, On_PinchOut.
	// delta is the change of distance between the two fingers (pixels), passed as Gesture.deltaPinch (>= 0).
	public static void HostPinch(bool outward, float delta)
	{
		EasyTouch et = Instance;
		if (et == null) { Debug.LogWarning("EasyTouch: no EasyTouch in the scene"); return; }
		et.pinches.Add(new KeyValuePair<bool, float>(outward, Mathf.Abs(delta)));
	}

	bool InReservedArea(Vector2 pos)
	{
		Vector2 gui = new Vector2(pos.x, Screen.height - pos.y);
		foreach (Rect r in reservedAreas) if (r.Contains(gui)) return true;
		return false;
	}

	Gesture Make(int index, Vector2 pos, Vector2 delta)
	{
		return new Gesture { fingerIndex = index, touchCount = fingers.Count, position = pos, deltaPosition = delta };
	}

	void Update()
	{
		if (Instance != this) return;
		foreach (KeyValuePair<int, Finger> kv in new List<KeyValuePair<int, Finger>>(fingers))
		{
			int i = kv.Key;
			Finger f = kv.Value;
			if (f.began)
			{
				f.began = false;
				f.reserved = InReservedArea(f.last);
				if (On_TouchStart != null) On_TouchStart(Make(i, f.last, Vector2.zero));
			}
			else if (!f.ended && On_TouchDown != null) On_TouchDown(Make(i, f.pos, f.pos - f.last));
			if (f.pos != f.last && !f.reserved)
			{
				if (!f.swiping)
				{
					f.swiping = true;
					if (On_SwipeStart != null) On_SwipeStart(Make(i, f.last, Vector2.zero));
				}
				if (On_Swipe != null) On_Swipe(Make(i, f.pos, f.pos - f.last));
			}
			f.last = f.pos;
			if (f.ended)
			{
				if (f.swiping && On_SwipeEnd != null) On_SwipeEnd(Make(i, f.pos, Vector2.zero));
				if (On_TouchUp != null) On_TouchUp(Make(i, f.pos, Vector2.zero));
				fingers.Remove(i);
			}
		}
		KeyValuePair<bool, float>[] ps = pinches.ToArray();
		pinches.Clear();
		foreach (KeyValuePair<bool, float> p in ps)
		{
			Gesture g = new Gesture { touchCount = Mathf.Max(2, fingers.Count), position = new Vector2(Screen.width / 2f, Screen.height / 2f), deltaPinch = p.Value };
			if (p.Key) { if (On_PinchOut != null) On_PinchOut(g); }
			else if (On_PinchIn != null) On_PinchIn(g);
		}
	}
}
