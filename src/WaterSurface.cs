/*
 * Holds frequency and X and Y motion settings for three wave layers, plus a drag factor. Its only
 * behaviour is turning the attached collider into a trigger at Start.
 */
using UnityEngine;

public class WaterSurface : MonoBehaviour {
	
	public float waveFreq1;
	public float waveXMotion1 = 0.08F;
	public float waveYMotion1 = 0.015F;
	
	public float waveFreq2 = 1.3F;
	public float waveXMotion2 = 0.025F;
	public float waveYMotion2 = 0.1F;
	
	public float waveFreq3 = 0.3F;
	public float waveXMotion3 = 0.125F;
	public float waveYMotion3 = 0.03F;

public int waterDragFactor = 8;
void Start () {
collider.isTrigger = true;
}
}
