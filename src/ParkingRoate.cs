/*
 * Collects its children's world positions into m_list in child order at Start, then deactivates
 * the children so they only act as route markers.
 */
using UnityEngine;
using System.Collections;

public class ParkingRoate : MonoBehaviour {
	public ArrayList m_list = new ArrayList();
	// Use this for initialization
	void Start () {
		foreach(Transform tf in transform){
			m_list.Add(tf.gameObject.transform.position);
			tf.gameObject.SetActive(false);
		}

	}
}
