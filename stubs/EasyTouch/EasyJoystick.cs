// Stand-in for the EasyTouch plug-in's virtual joystick (EasyJoystick) and its event data (MovingJoystick).
using System.Collections.Generic;
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
	public EasyJoystick joystick;
}

// Placed in a scene with its joystickName; while the host holds it, its Update raises the stick's events.
public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickTouchStartHandler(MovingJoystick move);
	public delegate void JoystickMoveStartHandler(MovingJoystick move);
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);

	public static event JoystickTouchStartHandler On_JoystickTouchStart;
	public static event JoystickMoveStartHandler On_JoystickMoveStart;
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	public string joystickName = "New joystick";
	public Vector2 joystickAxis;
	bool held, touched, moving;

	static readonly List<EasyJoystick> live = new List<EasyJoystick>();

	void OnEnable() { live.Add(this); }
	void OnDisable() { live.Remove(this); held = touched = moving = false; joystickAxis = Vector2.zero; }

	static EasyJoystick Find(string name)
	{
		foreach (EasyJoystick j in live) if (j.joystickName == name) return j;
		Debug.LogWarning("EasyJoystick: no joystick named " + name);
		return null;
	}

	// Host hook: the stick is held at axis (each component -1..1) until HostRelease.
	public static void HostHold(string name, Vector2 axis)
	{
		EasyJoystick j = Find(name);
		if (j == null) return;
		j.held = true;
		j.joystickAxis = new Vector2(Mathf.Clamp(axis.x, -1f, 1f), Mathf.Clamp(axis.y, -1f, 1f));
	}

	// Host hook: the finger leaves the stick, which springs back to the centre.
	public static void HostRelease(string name)
	{
		EasyJoystick j = Find(name);
		if (j == null) return;
		j.held = false;
		j.joystickAxis = Vector2.zero;
	}

	MovingJoystick Move() { return new MovingJoystick { joystickName = joystickName, joystickAxis = joystickAxis, joystick = this }; }

	void Update()
	{
		if (held && !touched && On_JoystickTouchStart != null) On_JoystickTouchStart(Move());
		touched = held;
		if (held && joystickAxis != Vector2.zero)
		{
			if (!moving) { moving = true; if (On_JoystickMoveStart != null) On_JoystickMoveStart(Move()); }
			if (On_JoystickMove != null) On_JoystickMove(Move());
		}
		else if (moving)
		{
			moving = false;
			if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(Move());
		}
	}
}
