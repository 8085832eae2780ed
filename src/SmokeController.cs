/*
 * Drives downwash particles each frame. It casts a ray up to 20 units straight down. On a water
 * hit it places the spray at the hit point. On a "Camera land" hit it places the dust and leaf
 * emitters there. Emission grows as the ray distance shrinks and scales with engine force. With no
 * hit, every emitter is muted and returned to its parent's position.
 */
using UnityEngine;
	
public class SmokeController : MonoBehaviour {
		
	public ParticleEmitter particleSmoke;
	public ParticleEmitter particleLeave;
	public ParticleEmitter waterFace;
	public HeliPhysics heliPhysics;
	private float _heliEngineForceValue;
	
	void Start () {
	
	}
	
	void Update () {
		
		if(!heliPhysics)Debug.LogError("heliPhysics is null~~~~");
		_heliEngineForceValue = heliPhysics.GetEngineForceValue ();	
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, 20)) {
						if (hit.collider.gameObject.layer == LayerMask.NameToLayer ("Water")) {
								if (waterFace) {
									if (hit.distance < 5) {
											waterFace.transform.position = hit.point;
											// Spray appears only within 5 units: at distance 2
											// with force 1, emission ranges from 56 to 80.
											waterFace.minEmission = (10 - hit.distance) * 7 * _heliEngineForceValue;
											waterFace.maxEmission = (10 - hit.distance) * 10 * _heliEngineForceValue;
									} else {
											waterFace.transform.position = hit.point;
											waterFace.minEmission = 0;
											waterFace.maxEmission = 0;
									}
								}
				
								if (waterFace) waterFace.transform.position = hit.point;
						} else if (waterFace) {
								// When the hit is not water, the spray is muted and pulled back to
								// this object.
								waterFace.transform.position = transform.position;
								waterFace.minEmission = 0;
								waterFace.maxEmission = 0;
						}
			
						// Hits on layers other than water and "Camera land" leave the dust and
						// leaf emitters at their last settings.
						if (hit.collider.gameObject.layer == LayerMask.NameToLayer ("Camera land")) {
								if (particleSmoke) {
										if (hit.distance < 10) {
												// Dust appears within 10 units: at distance 4 with
												// force 0.5, emission ranges from 1.8 to 3.
												particleSmoke.minEmission = (10 - hit.distance) * 0.6f * _heliEngineForceValue;
												particleSmoke.maxEmission = (10 - hit.distance) * _heliEngineForceValue;
										} else {
												particleSmoke.minEmission = 0;
												particleSmoke.maxEmission = 0;
										}
					
										particleSmoke.transform.position = hit.point;
								}

								if (particleLeave) {
										if (hit.distance < 10) {
												particleLeave.minEmission = (10 - hit.distance) * 0.6f * _heliEngineForceValue;
												particleLeave.maxEmission = (10 - hit.distance) * _heliEngineForceValue;
										} else {
												particleLeave.minEmission = 0;
												particleLeave.maxEmission = 0;
										}
					
										particleLeave.transform.position = hit.point;
								}
						}
				} else {
						if (waterFace) {
								waterFace.minEmission = 0;
								waterFace.maxEmission = 0;
						}
			
						if (particleSmoke) {
								particleSmoke.minEmission = 0;
								particleSmoke.maxEmission = 0;
						}
			
						if (particleLeave) {
								particleLeave.minEmission = 0;
								particleLeave.maxEmission = 0;
						}
			
						// Assumes each emitter has a parent transform.
						if (waterFace) waterFace.transform.position = waterFace.transform.parent.position;
						if (particleSmoke) particleSmoke.transform.position = particleSmoke.transform.parent.position;
						if (particleLeave) particleLeave.transform.position = particleLeave.transform.parent.position;
				}
	}
}
