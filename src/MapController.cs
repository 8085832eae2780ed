/*
 * Lets the player drag the map sideways while pressed, ignoring drags while the missions panel is
 * open.
 */
using UnityEngine;

public class MapController : MonoBehaviour {

	private bool 	_Press;

	public Transform _TransMap;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPress(bool pressed) {
		_Press = pressed;
	}
	
	void OnDrag(Vector2 delta) {
		if(_Press)
		{		
			if(MainUIManager.instance._MissionScene.gameObject.activeSelf)
			{	
				return;
			}

			Vector3 pTransMap = _TransMap.localPosition;
			// Dividing by the screen scale turns pixel drag into UI units, and x is then clamped
			// to the range -818 to -512.
			pTransMap.x += delta.x/ScreenAdaptation._scale.x;
			
			if(pTransMap.x < -818)
			{
				pTransMap.x = -818;
			}
			else if(pTransMap.x >= -512)
			{
				pTransMap.x = -512;
			}

			_TransMap.localPosition = pTransMap;
		}
	}
}
