/*
 * Orbits the camera around a target at a distance set by pinches, shortened when collider layers
 * block the view, under the mode held in cameraMode. Awake either starts a fly-through along the
 * children of ShowScreenLoad or places the camera for a descending intro view. AUTO, SHOWVIEW and
 * OVERSHOW each switch to HANDLE when they finish. In HANDLE, swipes and gyroscope tilt change the
 * yaw offset x and the pitch y, and FixedUpdate eases the camera toward them. ChangeView moves the
 * camera into or out of a parent transform for the HELI_INNER look-around mode.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public Transform target;
	
	/// <summary>
	/// Requested orbit distance, changed by pinches; dist holds the distance actually used for
	/// placement.
	/// </summary>
	public  float distance = 15.0f;
	public  float yMinLimit = 0f;
	public float yMaxLimit = 85.0f;
	public float distMinLimit = 5.0f;
	public float distMaxLimit = 50.0f;
	
	public float distDamping = 4f;
	
	public float height = 5.0f;
	public float rotationDamping = 3.0f;

	public bool useRay = true;
	//View controls.
	private float dist = 0.0f;
	/// <summary>
	/// Yaw offset added to the target's yaw, and pitch, both in degrees.
	/// </summary>
	public float x = 0.0f;
	public float y = 0.0f;
	private float distanceTemp;
	public LayerMask isIgnoreColliders;

	private Gyroscope gyro;
	private bool gyroBool = false;
	/// <summary>
	/// Gyroscope attitude from the previous frame, the baseline Update measures tilt against.
	/// </summary>
	private Quaternion wuQua;
	
	public enum CAMERAMODE//摄像机模式
	{
		AUTO,	//自转一圈（雷达效果）
		HANDLE,	//手动
		SHOWVIEW,	//等到模式
		OVERSHOW,	//cameraHeight上升到最高
		SHOWSCREEN,	//动态加载过场
		HELI_INNER,	//飞机内部观察模式
		DEFAULT,
	}	
	public CAMERAMODE cameraMode= CAMERAMODE.DEFAULT;
	Handle handle;
	HandleDirection handleDirection;
	
	Vector2 ptCache;
	/// <summary>
	/// Pitch at which the SHOWVIEW descent stops and HANDLE takes over.
	/// </summary>
	float toy = 30.0f;
	
	GameObject playerControl;
	private float wantedRotationAnglex;
	private float wantedRotationAngley;
	private float currentRotationAnglex;
	private float currentRotationAngley;
	
	Quaternion nQua;
	float angleNum =0.0f;
	int rotateNum = 1;
	
	/// <summary>
	/// Finger that owns the current camera swipe, or -1 when no finger does.
	/// </summary>
	int fIndex = -1;
	float moveSpeed = 25.0f;
	int pathCount = 0;
	int pathIndex = 0;
	public Vector3[]  positionTransforms;
	Vector3  pointTemp;
	
	void Awake()
	{
		// These lookups run before PlayerControllers is deactivated below, since GameObject.Find
		// does not return inactive objects.
		handle = GameObject.Find("PlayerControllers/Handle").GetComponent<Handle>();
		handleDirection = GameObject.Find("PlayerControllers/Handle2").GetComponent<HandleDirection>();
		InitScreenAnimation();
		playerControl = GameObject.Find("PlayerControllers");
		if(playerControl){
			playerControl.SetActive(false);
		}
		showStartAnimation();
	}
	
	void Start () 
	{
		dist = distance;
		
		isIgnoreColliders = (1 << LayerMask.NameToLayer("Camera land")) | (1 << LayerMask.NameToLayer("Camera house"));
		
		gyroBool = SystemInfo.supportsGyroscope;
		if(gyroBool)
		{
			gyro = Input.gyro;
			gyro.enabled = true;
			wuQua = gyro.attitude;
		}
	}

	/// <summary>
	/// Limits in degrees for the HELI_INNER look offsets: yaw within ±30, pitch within ±10.
	/// </summary>
	float Min_X = -30f, Max_X = 30f, Min_Y = -10f, Max_Y = 10f;
	float heli_inner_x = 0f;
	float heli_inner_y = 0f;
	float temp_x,temp_y;
	Transform heli_innerCameraPoint;
	void Update()
	{
		if (cameraMode == CAMERAMODE.HANDLE) 
		{
			if(gyroBool && EasyTouch.GetTouchCount()==0 && GameConfig.nGyro)
			{
				if(gyro.enabled == false){ 
					gyro.enabled = true;
				}
				// Rotation since the stored attitude: the inverse of the old attitude times the
				// new one.
				nQua = Quaternion.Inverse(wuQua);
				nQua *= gyro.attitude;
				float pitch = nQua.eulerAngles.x;
				float y = nQua.eulerAngles.y;
				if(gyro.gravity.y < 0){
					x+= -y*2.0f*2.0f;
					this.y += -pitch*3.0f;
				}else{
					x+= y*2.0f*2.0f;
					this.y += pitch*3.0f;
				}
				wuQua = gyro.attitude;
			}
		}else if(cameraMode == CAMERAMODE.HELI_INNER && gyroBool && EasyTouch.GetTouchCount()==0 && GameConfig.nGyro)
		{
			if(gyro.enabled == false)
			{ 
				gyro.enabled = true;
			}
			nQua = Quaternion.Inverse(wuQua);
			nQua *= gyro.attitude;
			float pitch = nQua.eulerAngles.x;
			float y = nQua.eulerAngles.y;
			// Maps 0..360 euler values into -180..180, so a slight tilt that reads 359 becomes -1.
			pitch = ClampAngle(pitch,-180,180);
			y = ClampAngle(y,-180,180);
			if(gyro.gravity.y < 0){
				heli_inner_x += -y*1.33f;
				heli_inner_y += -pitch*1.0f;
			}else{
				heli_inner_x += y*1.33f;
				heli_inner_y += pitch*1.0f;
			}
			if(heli_inner_x < Min_X){
				heli_inner_x = Min_X;
			}else if(heli_inner_x > Max_X){
				heli_inner_x = Max_X;
			}
			if(heli_inner_y < Min_Y){
				heli_inner_y = Min_Y;
			}else if(heli_inner_y >Max_Y){
				heli_inner_y = Max_Y;
			}
			wuQua = gyro.attitude;
		}
		// The baseline is refreshed every frame in every mode, so only one frame's rotation is
		// applied at a time.
		if(gyroBool)
		{
			wuQua = gyro.attitude;
		}
	}
	void FixedUpdate () 
	{	
		if (!target)
			return;
		switch (cameraMode) {
			case CAMERAMODE.HANDLE:
				// The camera eases rotationDamping × deltaTime of the way toward target yaw plus x
				// and pitch y, e.g. 3 × 0.02 = 6% per step.
				x = ClampAngle(x,-180.0f,180.0f);			
				y = ClampAngle(y, yMinLimit, yMaxLimit);
				float fAngle = y + target.eulerAngles.x;
				fAngle = ClampAngle(fAngle,yMinLimit, yMaxLimit);
				wantedRotationAngley = target.eulerAngles.y + x;
				wantedRotationAnglex = y;
				currentRotationAngley = transform.eulerAngles.y;
				currentRotationAnglex = transform.eulerAngles.x;
				currentRotationAngley = Mathf.LerpAngle (currentRotationAngley, wantedRotationAngley,rotationDamping * Time.deltaTime);
				currentRotationAnglex = Mathf.LerpAngle (currentRotationAnglex, wantedRotationAnglex,rotationDamping * Time.deltaTime);
				break ;
			// Spins at 120 degrees per second from the current rotation; once angleNum reaches
			// rotateNum full turns, the overshoot is added, the counter resets and HANDLE takes
			// over.
			case CAMERAMODE.AUTO:			
				currentRotationAngley = transform.eulerAngles.y;
				currentRotationAnglex = transform.eulerAngles.x;
				float temp = Time.deltaTime * 120;
				angleNum += temp;
				if (angleNum >= rotateNum * 360) {
					currentRotationAngley += (angleNum - rotateNum * 360);
					angleNum = 0f;
					cameraMode = CAMERAMODE.HANDLE;
				} else {
					currentRotationAngley += temp;
				}					
				break;
			// Lowers y at rotationDamping × 10 degrees per second, 30 by default, until it reaches
			// toy, then switches to HANDLE.
			case CAMERAMODE.SHOWVIEW:
				if (y> toy) {
					y-=rotationDamping * Time.deltaTime*10.0f;
				} else {
					cameraMode = CAMERAMODE.HANDLE;
				}
				y = ClampAngle(y, yMinLimit, yMaxLimit);
				fAngle = y + target.eulerAngles.x;
				fAngle = ClampAngle(fAngle,yMinLimit, yMaxLimit);
				wantedRotationAngley = target.eulerAngles.y + x;
				wantedRotationAnglex = fAngle;
				currentRotationAngley = transform.eulerAngles.y;
				currentRotationAnglex = transform.eulerAngles.x;
				currentRotationAngley = Mathf.LerpAngle (currentRotationAngley, wantedRotationAngley,rotationDamping * Time.deltaTime);
				currentRotationAnglex = Mathf.LerpAngle (currentRotationAnglex, wantedRotationAnglex,rotationDamping * Time.deltaTime);
				break;
			case CAMERAMODE.OVERSHOW:
				// Raises y at the same rate until the next step would reach yMaxLimit, then
				// switches to HANDLE.
				float topNum = rotationDamping * Time.deltaTime*10.0f;
				if (y+topNum< yMaxLimit) {
					y+=topNum;				
				} else {
					cameraMode = CAMERAMODE.HANDLE;
				}
				y = ClampAngle(y, yMinLimit, yMaxLimit);
				fAngle = y + target.eulerAngles.x;
				fAngle = ClampAngle(fAngle,yMinLimit, yMaxLimit);
				wantedRotationAngley = target.eulerAngles.y + x;
				wantedRotationAnglex = fAngle;
				currentRotationAngley = transform.eulerAngles.y;
				currentRotationAnglex = transform.eulerAngles.x;
				currentRotationAngley = Mathf.LerpAngle (currentRotationAngley, wantedRotationAngley,rotationDamping * Time.deltaTime);
				currentRotationAnglex = Mathf.LerpAngle (currentRotationAnglex, wantedRotationAnglex,rotationDamping * Time.deltaTime);
				break;
			case CAMERAMODE.SHOWSCREEN:
				// The fly-through sets position and rotation itself, so the orbit placement below
				// is skipped.
				updateShowScreenAnimation();
				return ;
			case CAMERAMODE.HELI_INNER:
				// Eases the local rotation, relative to the parent set by ChangeView, toward the
				// clamped offsets while keeping the current roll.
				Vector3 tempVector3 = transform.localEulerAngles;
				temp_x = tempVector3.y;
				temp_y = tempVector3.x;
				temp_x = Mathf.LerpAngle (temp_x, heli_inner_x,rotationDamping * Time.deltaTime);
				temp_y = Mathf.LerpAngle (temp_y, heli_inner_y,rotationDamping * Time.deltaTime);
				transform.localRotation = Quaternion.Euler(temp_y,temp_x,tempVector3.z);
				return ;
		}
		if (useRay) 
		{
			RayCastSomeThing();
		} 
		else 
		{
			distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
			dist =  Mathf.Lerp (dist,distance,distDamping*Time.deltaTime);
		}
		transform.rotation = Quaternion.Euler(currentRotationAnglex, currentRotationAngley, 0);
	
		// Places the camera dist units behind the target along the camera's own forward axis, so
		// it faces the target.
		transform.position = transform.rotation * new Vector3 (0.0f, 0.0f, -dist) + target.position;
	}
	/// <summary>
	/// Tests four lines from the target past the near-plane corners and takes the shortest hit; if
	/// that is shorter than the requested distance, dist becomes the hit plus 0.2, e.g. distance 15
	/// with a hit at 8 gives 8.2.
	/// </summary>
	void RayCastSomeThing ()
	{
		float minDist;
		float lineHitPo1;
		float lineHitPo2;
		float lineHitPo3;
		float lineHitPo4;
		
		Vector3 targetPo = camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, camera.nearClipPlane));
		lineHitPo1 = LineHit(targetPo);
		targetPo = camera.ViewportToWorldPoint(new Vector3(0.0f, 1.0f, camera.nearClipPlane));
		lineHitPo2 = LineHit(targetPo);
		targetPo = camera.ViewportToWorldPoint(new Vector3(1.0f,1.0f, camera.nearClipPlane));
		lineHitPo3 = LineHit(targetPo);
		targetPo = camera.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, camera.nearClipPlane));
		lineHitPo4 = LineHit(targetPo);
		
		if (lineHitPo1 < lineHitPo2) {
			minDist = lineHitPo1;
		} else {
			minDist = lineHitPo2;
		}
		if (lineHitPo3 < minDist) {
			minDist = lineHitPo3;
		}
		if (lineHitPo4 < minDist) {
			minDist = lineHitPo4;
		}
		distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
		distanceTemp = distance;
		if (minDist < distanceTemp) {
			distanceTemp = minDist+0.2f;
		}
		dist = distanceTemp;
	}
	/// <summary>
	/// Casts distMaxLimit units from the target, away from po, against the masked layers; a miss
	/// returns distance, so four misses leave the camera at the requested distance.
	/// </summary>
	float LineHit (Vector3 po)
	{
		Vector3 finalPo;
		Vector3 normalizeD = (target.position-po).normalized;
		finalPo = target.position- distMaxLimit*normalizeD;
		Debug.DrawLine(target.position,finalPo,Color.blue);
		RaycastHit dinfo;
		float finalDistance;
		if (Physics.Linecast(target.position,finalPo,out dinfo,isIgnoreColliders)) {
			finalDistance = Vector3.Distance(target.position,dinfo.point);
		} else {
			finalDistance = distance;
		}
		return finalDistance;
	}

	/// <summary>
	/// Wraps a by whole turns into min..max; a value left in the gap of a range narrower than 360
	/// goes to the nearer end. With 0..85, 200 returns 85 and 300 returns 0.
	/// </summary>
	private float ClampAngle (float  a , float  min , float  max ) 
	{
		while(max < min)  max += 360.0f;//求出最小到最大值域
		
		while(a > max) a -= 360.0f;
		
		while(a < min) a += 360.0f;
		
		if(a > max)
		{
			if(a -(max+min)*0.5f < 180)	return max;
			return min;
		}
		return a;
	}
	#region ShowScreen Animation
	/// <summary>
	/// Moves toward the current path point at moveSpeed units per second, advances once within 1
	/// unit on every axis, and after the last point ends the fly-through through StartHandleState.
	/// </summary>
	public void updateShowScreenAnimation(){
		if (pathIndex >= pathCount) {
			StartHandleState();
		} else {
			if(IsCanChangePath()){
				pathIndex++;
				if(pathIndex < pathCount){
					pointTemp = positionTransforms[pathIndex]; 
				}
			}else{
				moveToPoints(positionTransforms[pathIndex]);
				if(pathIndex < pathCount-1){
					pointTemp = Vector3.MoveTowards(pointTemp,positionTransforms[pathIndex+1],moveSpeed * Time.deltaTime);
				}
			}
		}
		LookAsPoint(target.position);
	}
	public void showStartAnimation()
	{
		Debug.Log("showStartAnimation ~~~~~~~~~~~~!!");
		if (GameObject.Find("ShowScreenLoad")) {
			cameraMode = CAMERAMODE.SHOWSCREEN;
		} else {
			cameraMode = CAMERAMODE.SHOWVIEW;
			y = yMaxLimit;
		}
	}
	/// <summary>
	/// Starts the SHOWVIEW descent, reactivates the controls hidden in Awake and sends PlayerInit
	/// to the parent.
	/// </summary>
	public void StartHandleState(){
		cameraMode = CAMERAMODE.SHOWVIEW;
		if(playerControl){
			playerControl.SetActive(true);
		}
		transform.parent.SendMessage("PlayerInit");
	}
	/// <summary>
	/// Copies the child positions of ShowScreenLoad, starts the camera at the first and faces the
	/// target; without that object the camera is placed in orbit at once.
	/// </summary>
	private void InitScreenAnimation(){
		if(GameObject.Find("ShowScreenLoad")){
			Transform showScreenLoad = GameObject.Find("ShowScreenLoad").transform;
			pathCount = showScreenLoad.childCount;
			positionTransforms = new Vector3[pathCount];
			for (int i=0; i< pathCount; i++) {
				positionTransforms[i] = showScreenLoad.GetChild(i).position;
			}
			transform.position = new Vector3(positionTransforms[0].x,positionTransforms[0].y,positionTransforms[0].z);
			pathIndex = 0;
			pointTemp = positionTransforms[pathIndex]; 
			transform.LookAt(target);
		}else{
			InitCameraPosition();
		}
	}
	public void InitCameraPosition(){
		y = yMaxLimit;
		wantedRotationAngley = target.eulerAngles.y + x;
		wantedRotationAnglex = target.eulerAngles.x + y;
		currentRotationAngley = wantedRotationAngley;
		currentRotationAnglex = wantedRotationAnglex;
		transform.rotation = Quaternion.Euler(currentRotationAnglex, currentRotationAngley, 0);
		transform.position = transform.rotation * new Vector3 (0.0f, 0.0f, -dist) + target.position;
	}
	public void LookAsPoint(Vector3 targetPoint){
		transform.LookAt(targetPoint);
	}
	public bool IsCanChangePath()
	{
		bool isChange = false;
		if (Mathf.Abs (transform.position.x - positionTransforms [pathIndex].x) < 1
		    && Mathf.Abs (transform.position.y - positionTransforms [pathIndex].y) < 1
		    && Mathf.Abs (transform.position.z - positionTransforms [pathIndex].z) < 1) {
			isChange = true;
		}
		return isChange;
	}
	
	public void moveToPoints(Vector3 targetPoint)
	{
		transform.position = Vector3.MoveTowards(transform.position,targetPoint,moveSpeed * Time.deltaTime);
	}
	#endregion ShowScreen Animation
	/// <summary>
	/// UnsubscribeEvent removes each of these handlers and runs from both OnDisable and OnDestroy.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_TouchUp += On_TouchUp;
		//Add cameraZoom 1.0...
		EasyTouch.On_PinchIn += On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
	}



	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	private void UnsubscribeEvent()
	{
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_TouchUp -= On_TouchUp;
		//Add cameraZoom 1.0
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		
	}
	
	void On_SwipeStart( Gesture gesture)
	{

		if(gesture == null)
			return;

		// A finger dragging either on-screen pad never starts a camera swipe.
		if (gesture.fingerIndex == handle.padelFingerIndex || gesture.fingerIndex == handleDirection.padelFingerIndex)
			return ;
		fIndex = gesture.fingerIndex;
		ptCache = gesture.position;
	}
	
	void On_Swipe( Gesture gesture)
	{
		
		if(gesture == null )
			return;
		if(gesture.fingerIndex != fIndex){
			return ;
		}
		// With two fingers down, the swipe counts only while a pad is being dragged; otherwise the
		// pair is left to the pinch handlers.
		if(gesture.touchCount == 2){
			if(!(Handle.isDraged || HandleDirection.isDraged))return ;
		}
		Vector2 ptFinal = gesture.position;
		// 0.3 degrees per pixel moved since the last event, e.g. a 50-pixel drag turns 15 degrees.
		float newX = (ptFinal.x-ptCache.x)*0.3f;
		float newY = (ptFinal.y-ptCache.y)*0.3f;
		if (cameraMode == CAMERAMODE.HANDLE) 
		{
			x += newX;
			y -= newY;
		} else if (cameraMode == CAMERAMODE.HELI_INNER) 
		{
			// Horizontal direction is reversed here, and both offsets are clamped at once.
			heli_inner_x += -newX;
			if(heli_inner_x < Min_X){
				heli_inner_x = Min_X;
			}else if(heli_inner_x > Max_X){
				heli_inner_x = Max_X;
			}
			heli_inner_y += newY;
			if(heli_inner_y < Min_Y){
				heli_inner_y = Min_Y;
			}else if(heli_inner_y >Max_Y){
				heli_inner_y = Max_Y;
			}
		}
		this.ptCache = ptFinal;
	}


	
	void On_SwipeEnd( Gesture gesture)
	{
		
		if(gesture == null)
			return;
		fIndex = -1;
	}
	
	void On_TouchUp( Gesture gesture)
	{
		fIndex = -1;
	}

//Add camera zoom 1.0
	void On_PinchIn(Gesture gesture)
	{

		Debug.Log("On_PinchIn ~~~~~~!!!");
		if(gesture == null)
			return;
		if(Handle.isDraged || HandleDirection.isDraged)return;
		// deltaPinch is scaled by frame time; pinching in moves the camera farther out, up to
		// distMaxLimit.
		float dis = Time.deltaTime * gesture.deltaPinch;
		//view api
		if (distance + dis >= distMaxLimit) {
			distance = distMaxLimit;
		} else {
			distance += dis;
		}
	}
	void On_PinchOut(Gesture gesture)
	{
		Debug.Log("On_PinchOut~~~~~~!!!");
		if(gesture == null)
			return;
		if(Handle.isDraged || HandleDirection.isDraged)return;
		float dis = Time.deltaTime * gesture.deltaPinch;
		//view api OnPinchInAndOut 
		if (distance - dis <= distMinLimit) {
			distance = distMinLimit;
		} else {
			distance -= dis;
		}
	}


	/// <summary>
	/// Only HANDLE and HELI_INNER can switch. isOut detaches the camera and snaps straight to the
	/// orbit pose with no easing; otherwise the camera is parented to tran at its pose and the look
	/// offsets reset to zero.
	/// </summary>
	public void ChangeView(bool isOut, Transform tran)
	{
		if (cameraMode != CAMERAMODE.HELI_INNER && cameraMode != CAMERAMODE.HANDLE) {
						return;
				}
		heli_innerCameraPoint = tran;
		if (isOut) 
		{
			
			if (cameraMode == CAMERAMODE.HELI_INNER)
				cameraMode = CAMERAMODE.HANDLE;
			transform.parent = transform.root;
			x = ClampAngle(x,-180.0f,180.0f);			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			float fAngle = y + target.eulerAngles.x;
			fAngle = ClampAngle(fAngle,yMinLimit, yMaxLimit);
			wantedRotationAngley = target.eulerAngles.y + x;
			wantedRotationAnglex = y;
			currentRotationAngley = transform.eulerAngles.y;
			currentRotationAnglex = transform.eulerAngles.x;
			currentRotationAngley = wantedRotationAngley;
			currentRotationAnglex = wantedRotationAnglex;
			if (useRay) 
			{
				RayCastSomeThing();
			} 
			else 
			{
				distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
				dist =  Mathf.Lerp (dist,distance,distDamping*Time.deltaTime);
			}
			transform.rotation = Quaternion.Euler(currentRotationAnglex, currentRotationAngley, 0);		
			transform.position = transform.rotation * new Vector3 (0.0f, 0.0f, -dist) + target.position;
		} 
		else 
		{
			if(cameraMode == CAMERAMODE.HANDLE)
				cameraMode = CAMERAMODE.HELI_INNER;

			transform.position = tran.position;
			transform.rotation = tran.rotation;
			transform.parent = tran;
			heli_inner_x = 0f;
			heli_inner_y = 0f;
		}
	}
}
