/*
 * Singleton warning panel that appears at full opacity, waits 3 seconds, fades out over 2 seconds
 * and then deactivates itself.
 */
using UnityEngine;

public class WarnLayer : MonoBehaviour
{
	private static WarnLayer _instance;
	
	private TweenAlpha _TweenAlpha;
	
	public UIPanel _Panel;
	
	public static WarnLayer instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public void showLayer()
	{
		// While the panel is already shown, further warnings restart neither the timer nor the
		// fade.
		if(gameObject.activeSelf)
		{
			return;
		}
		gameObject.SetActive(true);
		_Panel.alpha = 1;
		if(_TweenAlpha)
		{
			DestroyObject(_TweenAlpha);
		}
		_TweenAlpha = null;
		Invoke("hideLayer",3);
	}
	public void hideLayer()
	{
		if(!gameObject.activeSelf)
		{
			return;
		}
		// The tween calls tweenFinish by name when done, which removes the tween and hides the
		// object.
		_TweenAlpha = TweenAlpha.Begin(gameObject,2,0);
		_TweenAlpha.eventReceiver = gameObject;
		_TweenAlpha.callWhenFinished = "tweenFinish";
	}
	void tweenFinish()
	{
		if(_TweenAlpha)
		{
			DestroyObject(_TweenAlpha);
		}
		_TweenAlpha = null;
		gameObject.SetActive(false);
	}
}
