using UnityEngine;

public class setCamera : MonoBehaviour {
	public int[] nLayer;
	public int nDistance;
	// Use this for initialization
	void Start () {
		if(nDistance == 0)
		{
			nDistance = 100;
		}
		Debug.Log("~~~~~~~"+nDistance);
		float[] distances = new float[32];
		
		for (int i=0;i<nLayer.Length;i++)
		{
			distances[nLayer[i]] = nDistance;
			camera.layerCullDistances = distances;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
