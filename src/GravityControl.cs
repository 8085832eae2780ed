/*
 * Turns phone tilt into helicopter inputs: each frame Update measures how far the accelerometer
 * has rotated from a captured neutral pose in the x-y and z-y planes, clamps each angle to ±30
 * degrees and writes the scaled result into heliControl. InitGravity captures that neutral pose,
 * and the on-screen Start button captures it again.
 */
using UnityEngine;

public class GravityControl : MonoBehaviour
{
	public HeliPhysics heliControl;
	
	Vector3 gravity;
	float angle;
	float x;
	float z;
	float y = -1;//把手机指向朝下，让上下平移距离为零，避免要得最左边或最右边侧飞。
	
	void Awake()
	{
		heliControl = GetComponent<HeliPhysics> ();
	}
	
	// Use this for initialization
	void Start ()
	{
		gravity = Input.acceleration;
		InitGravity ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		gravity = Input.acceleration;
		
		if (gravity.x == 0 && gravity.y == 0 && gravity.z == 0) 
		{
			return;
		}

		// Roll is the signed angle between the current and neutral vectors; e.g. neutral (0,-1)
		// and current (0.5,-0.866) give 30, the sign test returns true, so angle becomes -30 and
		// horizontalRotate is 1.
		Vector2 v = new Vector2(gravity.x, gravity.y);
		Vector2 v2 = new Vector2(x, y);
		angle = Vector2.Angle(v, v2);

		if (judgeConterClockWise (Vector2.zero, v2, v)) {
			angle = -angle;
		}

		if (angle > 30) {
			angle = 30;
		} else if (angle < -30) {
			angle = -30;
		}

		heliControl.horizontalRotate = -angle / 30;


		v = new Vector2(gravity.z, gravity.y);
		v2 = new Vector2(z, y);
		angle = Vector2.Angle(v, v2);

		if (judgeConterClockWise (Vector2.zero, v2, v)) {
			angle = -angle;
		}

		if (angle > 30) {
			angle = 30;
		} else if (angle < -30) {
			angle = -30;
		}

		//微小移动，放弃不计
		if (Mathf.Abs(angle) >= 2) {
			heliControl.beforeAndAfterMove = angle / 30;
		} else {
			heliControl.beforeAndAfterMove = 0;
		}
		
	}
	
	void OnGUI()
	{


		//e.g. 0.6 - 0.4
		GUI.Box(new Rect(5,5,100,20), string.Format("{0:0.000}", gravity.x - x));
		
		//e.g. -0.8
		GUI.Box(new Rect(5,30,100,20), string.Format("{0:0.000}",  gravity.y));
		
		//e.g. 0.6 - 0.4
		GUI.Box(new Rect(5,55,100,20), string.Format("{0:0.000}", gravity.z -  z));
		
		//start
		if (GUI.Button (new Rect(5,120,200,50), "Start")) {
			InitGravity();
		}
	}
	
	void InitGravity()
	{
		x = gravity.x;
		y = gravity.y;
		z = gravity.z;
	}


	bool judgeConterClockWise(Vector2 p1, Vector2 p2, Vector2 p3)
	{
		float num = (p3.x - p2.x) * (p1.y - p2.y) - (p3.y - p2.y) * (p1.x - p2.x);
		if (num < 0)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
}
