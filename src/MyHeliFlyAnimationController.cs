/*
 * Spins the main and tail propellers every physics step in proportion to the engine force read
 * from HeliPhysics, and ties the attached audio volume and pitch to that same value. Awake stores
 * the component in a static instance for global access.
 */
using UnityEngine;

public class MyHeliFlyAnimationController : MonoBehaviour {
	
	public Transform mianPropeller;
	public Transform secondaryPropeller;
	public HeliPhysics heliPhysics;
	private float _heliEngineForceValue;
	private static MyHeliFlyAnimationController _instance;
	
	public float roSpeed=2;
	
	
	public static MyHeliFlyAnimationController instance{
		get{
			return _instance;
		}
	}
	
	void Awake () {
		_instance=this;	
	}
	
	void Start () {
	
	}
	
	public void FixedUpdate () {
		
		_heliEngineForceValue = heliPhysics.GetEngineForceValue ();
		
		if (mianPropeller) {
					// At force 1 this is 720 degrees per second, which is 14.4 degrees per 0.02 s
					// physics step.
					float currentYroRotation = _heliEngineForceValue * 720 * Time.deltaTime;
					mianPropeller.Rotate (0, currentYroRotation, 0);
				}

				if (secondaryPropeller) {
					float currentRotX = _heliEngineForceValue * 720 * Time.deltaTime;
					
					
					secondaryPropeller.Rotate (currentRotX, 0, 0);
				}
		
				if (!PlayerManager.n3DSound ||!GameSave.instance.sound)
					gameObject.audio.volume = 0;
				else {
					if (_heliEngineForceValue < 0.4f) {
						gameObject.audio.volume = _heliEngineForceValue;
					} else {
						gameObject.audio.volume = _heliEngineForceValue;
					} 
					// Pitch starts at 0.1 at zero force; a force of 0.5 gives a pitch of 0.6.
					gameObject.audio.pitch = 0.1f + (_heliEngineForceValue);
				}
	}
}
