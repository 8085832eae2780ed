/*
 * Moves a boat forward at constant speed every physics step while turning it toward its current
 * waypoint. On reaching that waypoint it moves on to the next, wrapping to the first after the
 * last. Waypoints are the children of a parent transform, found by name when none is assigned,
 * collected in order in Awake, with wpBegin as the starting index. Other code can redirect the
 * boat through the public setCurrentWpNum, which takes effect only when the given waypoint is one
 * of this boat's own.
 */
using UnityEngine;
using System.Collections;

public class BoatMove : MonoBehaviour {


	public Transform waypointName;

	ArrayList waypoints;

	public int currentWpNum;

    public int wpBegin;

	public float rotateSpeed = 15.0f;
	public float moveSpeed = 15.0f;
	public float distance = 1.0f;
	

	void Awake(){
		if( !waypointName )
		{
			GameObject wayPoints = GameObject.Find( "WayPoints" );
			if( wayPoints ) waypointName = wayPoints.transform;
			if( !waypointName ){
				Debug.LogError("waypointsName is null~~");
			}
		}

		AddWayPointName( waypointName );
	}

	// Use this for initialization
	void Start () {
	
	}
	
    void FixedUpdate () {

		transform.Translate (0,0,moveSpeed * Time.deltaTime);

		// currentWpNum is used directly as the index, so it must stay between 0 and the waypoint
		// count minus one.
		Transform waypoint = (Transform)waypoints[currentWpNum];


		float angle = angleWithPoint( waypoint );

		if( Mathf.Abs(angle)>0 ){
			// Errors under rotateSpeed degrees turn by angle*deltaTime, easing in as the heading
			// closes; larger ones turn at rotateSpeed degrees per second, e.g. 15 * 0.02 = 0.3
			// degrees per step.
			if( Mathf.Abs(angle) < rotateSpeed ){
				transform.Rotate (0, angle *Time.deltaTime, 0);
			}else{
				if( angle > 0 ){
					transform.Rotate (0, rotateSpeed *Time.deltaTime, 0);
				}else{
					transform.Rotate (0, -rotateSpeed *Time.deltaTime, 0);
				}
			}
		}


		Vector2 p = new Vector2(transform.position.x, transform.position.z);
		Vector2 q = new Vector2(waypoint.position.x, waypoint.position.z);

		if( distance < 0 ){
			distance = 0.1f;
		}
		
		// Arrival is measured in x/z only, so height is ignored; the radius is distance.
		if( Vector2.Distance( p, q )  < distance ){
			ChangePoint();
		}

	}


	/*
	 	judge wayPoint is in the waypoints or not
		@return bool
		@param : wayPoint -- Boat 在执行 switch 的调用 , 需要进行 船只的 ID判断.
	*/
	private bool IsRoldNode( Transform wayPoint ){
		// Matches by reference, so only the exact child transforms gathered in AddWayPointName
		// count.
		for (int i=0;i< waypoints.Count; ++i){
			if( waypoints[i] == wayPoint ){
				return true;
			}
		}
		return false;
	}

	/*
	 	set currentWpNum if wayPoint belongs to this boat's waypoints
		@return void
		@param :  num, wayPoint
	*/
	public void setCurrentWpNum( int num ,Transform wayPoint ) {
		if( IsRoldNode( wayPoint ) ){
			currentWpNum = num;
		}
	}
	
	/*
	 	set currentWpNum
		@return void
		@param :  num
	*/
	private void setCurrentWpNum( int num ) {
		currentWpNum = num;
	}

	private void AddWayPointName(Transform waypointNode){

		if( !waypointNode ){
			Debug.LogError("waypointNode is null ~~~!");
		}

		// waypoints enter childObjects
		waypoints = new ArrayList();
        // Children are read from the waypointName field, which in Awake is the same transform
        // passed in.
        int len = waypointName.childCount;
		for (int i = 0; i < len; ++i) {
			Transform child = waypointName.GetChild( i );
			waypoints.Add( child );
		}

		currentWpNum = wpBegin;

	}




	/**
	 * get angle between Boat and waypoint
	 ***/
	private float angleWithPoint( Transform wayPoint ){

		float angle = 0.0f;

		// 1、计算boat与point的向量.
		Vector3 v = transform.position - wayPoint.position;
		Vector2 p = new Vector2(v.x, v.z );

		// 2、计算出boat的方向的向量.
		Vector2 q = new Vector2( -transform.forward.x, -transform.forward.z );
		

		
		// 3、求出两个向量之间的夹角.
		angle = Vector2.Angle(p, q);

		//根据叉积判断2向量之间的顺逆时针方向
	    float s = q.x * p.y - p.x * q.y;
		
		// s is the 2D cross product of q and p. With the boat at the origin facing +z and the
		// waypoint at (1,0,0), p is (-1,0), q is (0,-1) and s is -1. The 90 degrees stay positive,
		// and Rotate then turns the boat right, toward the waypoint.
		if ( s  > 0) {
			angle = -angle;
		}
		
		return angle;

	}

	public void ChangePoint(){
		// Wrapping to 0 makes the route loop endlessly.
		currentWpNum++;
		if( currentWpNum >= waypoints.Count  ){
			currentWpNum = 0;
		}
	}

}
