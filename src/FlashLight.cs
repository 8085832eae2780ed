/*
 * Dims the attached light by LightMult intensity units per second, whatever the frame rate.
 */
using UnityEngine;

public class FlashLight : MonoBehaviour
{
	public float LightMult = 2.0f;
	
	
	void Update ()
	{
		if (!light) return;
		light.intensity -= LightMult * Time.deltaTime;
	}
}
