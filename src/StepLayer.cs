using UnityEngine;

/// <summary>
/// Singleton tutorial panel that walks through the Step values in order. Each OnNext advances one
/// step and shows its message, and reaching Finish hides the panel and ends the teach game.
/// Gameplay reports completed steps through CallBack_Complete.
/// </summary>
public class StepLayer : MonoBehaviour
{
	private static StepLayer _instance;
	
	public UILabel _Label_Message;
	
	private bool _NextAnimation;
	
	public Step getStep()
	{
		return _Step;
	}

	public enum Step
	{
		Start =0,
		Forward,
		Back,
		Left,
		Right,
		Down,
		PickUp,
		Landing,
		Finish,
	}

	private Step _Step;
	
	public static StepLayer instance
	{
		get{return _instance;}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public void showLayer()
	{
		// Stays hidden unless the game is in the Playing state.
		if(GameUIManager.instance.gameState != GameState.Playing)
		{
			return;
		}
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		// After 0.5 seconds, showLayer_Finish clears _NextAnimation so that OnNext accepts the
		// next step.
		Invoke("showLayer_Finish",0.5f);
	}
	public void hideLayer()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	public void showLayer_Finish()
	{
		_NextAnimation = false;
	}	
	
	public void OnNext()
	{
		// Ignores calls while the previous step is still being shown, so one action cannot skip
		// several steps.
		if(_NextAnimation)
		{
			return;
		}
		_NextAnimation = true;
		// _Step starts at Start, so the first call moves to Forward.
		_Step ++;
		if(_Step == Step.Finish)
		{
			GameUIManager.instance.setControlEnable(false);
			hideLayer();
			TeachUIManager.instance.OnGameOver(false);
			return;
		}
		_Label_Message.text = LanguageText.instance.messageOfTutorial(_Step);
		showLayer();
	}
	
	public void CallBack_Complete(Step step)
	{
		// Reports for any step other than the current one are ignored.
		if(step == _Step)
		{
			OnNext();
		}
	}
}
