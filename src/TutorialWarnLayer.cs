/*
 * Singleton panel for per-level tutorial tips. TutorialWarnStep triggers call showLayer with a
 * step, and it looks up the tip for the current level and starts the matching joystick hint
 * animation. It shows the text at full opacity and schedules hideLayer after 3 seconds. hideLayer
 * fades the panel to zero over 2 seconds and then deactivates it.
 */
using UnityEngine;

public class TutorialWarnLayer : MonoBehaviour
{
	private static TutorialWarnLayer _instance;
	
	private TweenAlpha _TweenAlpha;
	
	public UIPanel _Panel;
	public UILabel _Label;
	
	public GameObject _Layer;
	public UILabel _Layer_Label;
	
	public static TutorialWarnLayer instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public void showLayer(int step)
	{
		string message = LanguageText.instance.messageOfTutorialLevel(GameConfig.nLevel, step);
		Debug.Log("message = " + message);
		// If there is no tip for this level and step, nothing is shown and no animation starts.
		if(message.Equals(string.Empty))
		{
			return;
		}
		showAnimation(GameConfig.nLevel, step);
		// The first tip of level 0 uses its own layer and label; all other tips use _Label.
		if(GameConfig.nLevel == 0 && step == 0)
		{
			_Layer.SetActive(true);
			_Layer_Label.text = message;
			_Label.enabled = false;
		}
		else
		{
			_Label.enabled = true;
			_Label.text = message;
			_Layer.SetActive(false);
		}
		gameObject.SetActive(true);
		// Drops any fade still running from a previous tip so the new tip shows fully.
		if(_TweenAlpha)
		{
			DestroyObject(_TweenAlpha);
		}
		_TweenAlpha = null;
		_Panel.alpha = 1;
		// Restarts the 3-second timer so each new tip gets the full time.
		if(IsInvoking("hideLayer"))
		{
			CancelInvoke("hideLayer");
		}
		Invoke("hideLayer",3);
	}
	public void hideLayer()
	{
		if(!gameObject.activeSelf)
		{
			return;
		}
		// The tween calls tweenFinish by name when done, which removes the tween and deactivates
		// the panel.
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
	
	void showAnimation(int level, int step)
	{
		// Picks a hint that matches the tip text: forward, back or right on HandleDirection for
		// levels 0 to 2, and up on Handle for level 3's take-off. Other cases show no hint.
		switch(level)
		{
		case 0:
			switch(step)
			{
			case 1:
				HandleDirection.instance.ShowAnimation(HandleTeach.FORWORD);
				Debug.Log("sssssssssssssssssssssssssssssssssss = " + level + "   step = " + step);
				break;
			case 2:
				HandleDirection.instance.ShowAnimation(HandleTeach.BACK);
				break;
			default:
				break;
			}
			break;
		case 1:
			switch(step)
			{
			case 0:
				HandleDirection.instance.ShowAnimation(HandleTeach.RIGHT);
				break;
			case 1:
				HandleDirection.instance.ShowAnimation(HandleTeach.FORWORD);
				break;
			default:
				break;
			}
			break;
		case 2:
			switch(step)
			{
			case 0:
				HandleDirection.instance.ShowAnimation(HandleTeach.FORWORD);
				break;
			case 1:
				HandleDirection.instance.ShowAnimation(HandleTeach.FORWORD);
				break;
			default:
				break;
			}
			break;
		case 3:
			switch(step)
			{
			case 0:
				Handle.instance.ShowAnimation(HandleTeach.UP);
				break;
			default:
				break;
			}
			break;
		}
	}
}
