/*
 * Drives the tutorial steps. Four seconds after Start it shows the first prompt. Each
 * player-action callback advances TeachControl to the next prompt only when the current prompt is
 * the one that action answers, so other actions are ignored.
 */
using UnityEngine;

public class TeachUI : MonoBehaviour
{
    public TeachControl _teachControl;

	// Use this for initialization
	void Start () 
	{
        // Invoke finds the method by name, so renaming ShowSteps breaks this call without a
        // compile error.
        Invoke("ShowSteps", 4);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void ShowSteps()
    {
        _teachControl.ShowPrompt();
    }
    
    void ShowNextSteps()
    {
           // When no further prompt exists, all pending Invoke calls on this component are
           // cancelled.
           if( !_teachControl.ShowNextPrompt() )
               CancelInvoke();
    }

    void NextSteps()
    {
        _teachControl.ShowNextPrompt();
    }

	public void MoveUpCallUI()
	{
		if( _teachControl.GetCurrentTeachText() == TeachText.TEACH_Min )
		{
			NextSteps();
		}
	}

	public void MoveDownCallUI()
	{
		if( _teachControl.GetCurrentTeachText() == TeachText.TEACH_6 )
		{
            NextSteps();
		}
	}

	public void MoveLeftCallUI()
	{
        // TEACH_3 is also matched by MoveBackCallUI, so moving left or back both advance this
        // step.
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_3)
		{
            NextSteps();
		}
	}

	public void MoveRightCallUI()
	{
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_4)
		{
            NextSteps();
		}
	}

	public void MoveForwardCallUI()
	{
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_2)
		{
            NextSteps();
		}
	}


	public void MoveBackCallUI()
	{
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_3)
		{
            NextSteps();
		}
	}

	public void RotateToLeftCallUI()
	{
        // TEACH_4 is shared with MoveRightCallUI; either action advances it.
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_4)
		{
            NextSteps();
		}
	}

	public void RotateToRightCallUI()
	{
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_5)
		{
            NextSteps();
		}
	}

	public void ObtainPurpleDiamond()
	{
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_7)
		{
            NextSteps();
		}
	}

	public void ToCertainPosition()
	{
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_8)
		{
            NextSteps();
		}
	}

	public void OnTargetDestroyedCallUI()
	{
        if (_teachControl.GetCurrentTeachText() == TeachText.TEACH_Max)
		{
            NextSteps();
		}
	}
}
