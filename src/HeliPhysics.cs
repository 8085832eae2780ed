/*
 * The helicopter's flight, on the Player root. The control scripts write the four inputs (-1 to 1);
 * FixedUpdate turns them into forces on heliModel's Rigidbody. The engine force (0 to 1) rises once
 * Init is sent at the end of the opening shot and falls after OnLevelUp; at full force the lift
 * equals the weight, so with no input the helicopter hovers. Each axis pulls the velocity toward
 * input * its top speed, scaled by the engine force. Inputs count only between Init and OnLevelUp.
 */
using UnityEngine;

public class HeliPhysics : MonoBehaviour
{
	public enum HeliState
	{
		Normal,
		Damaged,
	}

	public GameObject heliModel;
	public HeliState heliState = HeliState.Normal;

	//输入 -1 ~ 1
	public float upAndDown;
	public float horizontalMove;
	public float beforeAndAfterMove;
	public float horizontalRotate;

	public float climbSpeed = 5.0f;		//上升/下降 m/s
	public float forwardSpeed = 12.0f;	//前进/后退 m/s
	public float sideSpeed = 6.0f;		//侧飞 m/s
	public float rotateSpeed = 60.0f;	//转向 度/s
	public float response = 1.5f;		//速度跟随 1/s
	public float engineRate = 0.5f;		//发动机启动/关闭 每秒

	private float _engineForce;
	private bool _engineOn;
	private bool _levelUp;

	public void Init()
	{
		if(_levelUp)
		{
			return;
		}
		_engineOn = true;
		Debug.Log("HeliPhysics Init");
	}

	public void OnLevelUp()
	{
		_levelUp = true;
		_engineOn = false;
		upAndDown = 0;
		horizontalMove = 0;
		beforeAndAfterMove = 0;
		horizontalRotate = 0;
	}

	public float GetEngineForceValue()
	{
		return _engineForce;
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		_engineForce = Mathf.Clamp01(_engineForce + (_engineOn ? engineRate : -engineRate) * dt);
		if(!heliModel || !heliModel.rigidbody)
		{
			return;
		}
		Rigidbody body = heliModel.rigidbody;
		Transform model = heliModel.transform;
		bool control = _engineOn && !_levelUp;
		float up = control ? Mathf.Clamp(upAndDown, -1, 1) : 0;
		float forward = control ? Mathf.Clamp(beforeAndAfterMove, -1, 1) : 0;
		float side = control ? Mathf.Clamp(horizontalMove, -1, 1) : 0;
		float rotate = control ? Mathf.Clamp(horizontalRotate, -1, 1) : 0;

		//升力 = 重力 * 发动机力度
		Vector3 velocity = body.velocity;
		Vector3 force = Vector3.up * body.mass * 9.81f * _engineForce;
		force.y += body.mass * (up * climbSpeed - velocity.y) * response * _engineForce;

		//前后沿机头方向，左右侧飞
		Vector3 heading = model.forward;
		heading.y = 0;
		heading.Normalize();
		Vector3 right = new Vector3(heading.z, 0, -heading.x);
		Vector3 wanted = heading * forward * forwardSpeed + right * side * sideSpeed;
		Vector3 flat = new Vector3(velocity.x, 0, velocity.z);
		force += (wanted - flat) * body.mass * response * _engineForce;
		body.AddForce(force);

		if(rotate != 0)
		{
			model.Rotate(0, rotate * rotateSpeed * _engineForce * dt, 0, Space.World);
		}
	}
}
