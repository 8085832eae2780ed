/*
 * Countdown label that starts at 9, drops by one each second once beginTimeReduce runs, and
 * reports a loss when it reaches 0.
 */
using UnityEngine;

public class TimeController : MonoBehaviour {
	
	public UILabel uiLabel;
	public GameUIController _gameUIController;

	private int timeNum = 9;
	
	// Use this for initialization

	void Awake()
	{
		_gameUIController = transform.root.GetComponent<GameUIController>();
		uiLabel = GetComponent<UILabel>();
	}

	void Start () {
        uiLabel.text = timeNum.ToString();
	}
	
	void Update () {
	
	}
	public void beginTimeReduce()
	{

			// Skips if any invoke is pending, so repeated calls do not stack countdowns.
			if(!IsInvoking())
			{
				InvokeRepeating("TimeReduce", 1, 1);
			}
		
		
	}
    public void pauseTimeReduce()
    {

        // Cancels every pending invoke on this component, which stops the countdown at its current
        // value.
        CancelInvoke();
    }

	void TimeReduce()
	{
		timeNum -- ;
		// The loss is reported once, exactly when the count hits 0, and the label never shows
		// negative numbers.
		if(timeNum == 0)
		{
            _gameUIController.gameLost();
		}
		if(timeNum >= 0)
		{
			uiLabel.text = timeNum.ToString();
		}
	}
}
