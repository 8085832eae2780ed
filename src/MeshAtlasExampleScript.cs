/*
 * Demo driver that spins its own object and animates three MeshAtlas models each frame. The box's
 * scale pulses between 0.8 and 1.2, and the stairs' tint channels swing between 0 and 2 at
 * different rates. The cross switches between two sprites as a sine changes sign.
 */
using UnityEngine;

public class MeshAtlasExampleScript : MonoBehaviour 
{
	
	public MeshAtlas box;
	public MeshAtlas floor;
	public MeshAtlas stairs;
	public MeshAtlas man;
	public MeshAtlas cross;
	
	
	float a = 1.0f;
	float r = 1.0f;
	float g = 1.0f;
	float b = 1.0f;
	float s = 1.0f;
	
	
	
	void Start()
	{
		
	}
	
	
	
	
	
	void Update () 
	{
		transform.Rotate(0f, 0.1f, 0f);
	
		a = 1.0f + 0.2f * Mathf.Sin(Time.time * 4f);
		box.scale = new Vector3(a, a, a);
		
		r = 1.0f + Mathf.Sin(Time.time * 4f);
        g = 1.0f + Mathf.Sin(Time.time * 5f);
        b = 1.0f + Mathf.Sin(Time.time * 6f);
		stairs.color = new Color(r, g, b);
		
		s = Mathf.Sin(Time.time * 4.0f);
		if (s > 0f)
			cross.spriteName = "orange_texture";
		else
			cross.spriteName = "red_texture";	
	}
}
