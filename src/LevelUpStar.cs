using UnityEngine;

/// <summary>
/// Turns a star sprite on, plays the star sound and pulses it: a 0.3 second tween to 1.5 scale,
/// whose finish callback starts a 0.3 second tween back to 1.
/// </summary>
public class LevelUpStar : MonoBehaviour
{
	private const string StarOn = "StarOn";
	private const string StarOff = "StarOff";
	public UISprite _Star;
	
	public void LightUp()
	{
		_Star.spriteName = StarOn;
		ZoomTo(1.5f,"ZoomIn_Finish");
		SoundControl.instance.PlaySound(SoundEnum.Star);
	}
	void ZoomIn_Finish()
	{
		ZoomTo(1,"ZoomOut_Finish");
	}
	void ZoomOut_Finish()
	{
		
	}
	void ZoomTo(float scale,string call)
	{
		TweenScale ts = TweenScale.Begin(_Star.gameObject, 0.3f, new Vector3(scale,scale,1));
		ts.eventReceiver = gameObject;
		// The tween calls this method name on eventReceiver when it ends, which chains
		// ZoomIn_Finish into the shrink.
		ts.callWhenFinished = call;
	}
}
