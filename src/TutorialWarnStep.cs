/*
 * Trigger that shows its step's tutorial tip on first contact by any collider, then disables
 * itself.
 */
using UnityEngine;

public class TutorialWarnStep : MonoBehaviour
{
	public int _Step;
	
	void Awake()
	{}
	
	void OnTriggerEnter(Collider other)
	{
		TutorialWarnLayer.instance.showLayer(_Step);
		gameObject.SetActive(false);
	}
}
