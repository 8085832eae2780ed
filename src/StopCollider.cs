/*
 * Shows the renderer when a collider enters its trigger and hides it when one leaves.
 */
using UnityEngine;

public class StopCollider : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		transform.renderer.enabled = true;
	}
	
	void OnTriggerExit (Collider other) {
		transform.renderer.enabled = false;
	}
}
