/*
 * Steps through the tutorial prompts. ShowPrompt starts at TEACH_Min, and ShowNextPrompt advances
 * the TitleLable. When no next step is left, it hides the TitleLable, shows the end layer and
 * returns false.
 */
using UnityEngine;

public class TeachControl : MonoBehaviour 
{
	public GameObject  teachSteps;
	private TitleLable  teachStepsSprite;
	
	public GameObject  teachEnd;
	private TutorialLayer  teachEndSprite;
	
	// Use this for initialization
	void Start () 
	{
		teachStepsSprite = teachSteps.GetComponent<TitleLable>();
		teachEndSprite = teachEnd.GetComponent<TutorialLayer>();
	}
	
	public void ShowPrompt()
	{
		teachStepsSprite.Show(TeachText.TEACH_Min);
	}
	
	public void HidePrompt()
	{
		teachStepsSprite.Hide();
	}
	
	public void HideEndSprite()
	{
		teachEndSprite.Hide();
	}

	public bool ShowNextPrompt()
	{
		
		if(teachStepsSprite.NextTeach() == false)
		{
			teachStepsSprite.Hide();
			teachEndSprite.Show();
			return false;
		}
		return true;
	}
	//Must Be After NextPrompt 
	public TeachText GetCurrentTeachText()
	{
		// Returns the step the TitleLable currently holds, so call it after ShowNextPrompt to get
		// the new step.
		return teachStepsSprite._teachText;
	}

}
