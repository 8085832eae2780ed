/*
 * Drives an object along the positions gathered by the ParkingRoate component on the object named
 * ParkingRoate, looping forever. Start adds the object's own position at both the end and the
 * front of that shared list. Update moves toward entry m_num at m_speed units per second and
 * advances once within one frame's travel on every axis. The list is shared with other ParkingMove
 * objects and filled by ParkingRoate's Start, so its final order depends on which Start runs
 * first.
 */
using UnityEngine;

public class ParkingMove : MonoBehaviour {

	private ParkingRoate parkingroate ;

	public float m_speed = 1;

	private int m_num = 1;

	// Use this for initialization
	void Start () {
		GameObject roate = GameObject.Find("ParkingRoate");
		parkingroate = roate.GetComponent<ParkingRoate>();
		parkingroate.m_list.Add( gameObject.transform.position);
		parkingroate.m_list.Insert(0,gameObject.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		float tolerance = 1;
		// Past the last entry m_num goes back to 1, skipping index 0, where Start inserted this
		// object's own start position.
		if( m_num < parkingroate.m_list.Count )
		{
			Vector3 v =  (Vector3)parkingroate.m_list[m_num] - gameObject.transform.position;
			v.Normalize();
			gameObject.transform.Translate(v* Time.deltaTime * m_speed);
			// tolerance is one frame's travel, per axis; when no move
			// happens it stays 1.
			tolerance = Time.deltaTime * m_speed; 
		}else{
			m_num = 1;
		}

		if( gameObject.transform.position.x - ((Vector3)parkingroate.m_list[m_num]).x <= tolerance ){
			if( gameObject.transform.position.x - ((Vector3)parkingroate.m_list[m_num]).x >= -tolerance ){
				if( gameObject.transform.position.y - ((Vector3)parkingroate.m_list[m_num]).y <= tolerance){
					if( gameObject.transform.position.y - ((Vector3)parkingroate.m_list[m_num]).y >= -tolerance ){
						if( gameObject.transform.position.z - ((Vector3)parkingroate.m_list[m_num]).z <= tolerance ){
							if( gameObject.transform.position.z - ((Vector3)parkingroate.m_list[m_num]).z >= -tolerance ){
								Debug.Log("1111111111");
								m_num++;
							}
						}
					}
				}
			}
		}
	}
}
