/*
 * Plays a door transition that hides one UI panel and shows another. startDoorAnimation stores
 * both objects, sets Close and activates the overlay. Update then slides the doors to the centre
 * while the shade darkens, and swaps the panels behind them. After a 0.5 second Invoke it slides
 * the doors back out, and finishDoorAnimation hides the overlay.
 */
using UnityEngine;

public class DoorScene : MonoBehaviour
{
	/// <summary>
	/// NULL is idle, Close and Open animate in Update, and Waiting holds the doors shut until
	/// WaitingToOpen runs.
	/// </summary>
	enum State
	{
		NULL,
		Close,
		Waiting,
		Open,
	}
	
	/// <summary>
	/// ±START_X is each door fully open at the side, and ±MOVETO_X is the door shut at the centre.
	/// </summary>
	private const float START_X = 1150;
	private const float MOVETO_X = 512;
	
	private const float START_A = 0.0f;
	private const float MOVETO_A = 1.0f;
	
	private const int	STEP    = 20;	// 步长
	
	// 当前状态
	private State				_State;
	private MainUIManager.UIState 		_UIState_From;
	private MainUIManager.UIState 		_UIState_To;
	private GameObject				_GameObject_From;
	private GameObject				_GameObject_To;
		
	/// <summary>
	/// 左开门...
	/// </summary>
	public UISprite				_SpriteLeft;
	/// <summary>
	/// 右开门...
	/// </summary>
	public UISprite				_SpriteRight;
	/// <summary>
	/// 背后黑影...
	/// </summary>
	public UISprite				_SpriteShade;
	
	float	speed_x = 0;
	float	speed_a = 0;
	
	private static DoorScene _instance;
    public static DoorScene instance 
	{
        get
        {
            return _instance;
        }
    }
	
	void Awake () 
	{
		_instance = this;
		
		_SpriteShade.alpha = START_A;
		_SpriteLeft.transform.localPosition = new Vector3(-START_X,0,0);
		_SpriteRight.transform.localPosition = new Vector3(START_X,0,0);
		
		// Steps are per frame and not scaled by frame time: 638 units at 31.9 a frame is about 20
		// frames. speed_a is negative because Close subtracts it, so alpha rises by 0.05 a frame
		// for about 20 frames.
		speed_x = 31.9f;
		speed_a = -0.05f;
		
		this.gameObject.SetActive(false);
		
		_State = State.NULL;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
			
	// Update is called once per frame
	void Update () 
	{
		if(_State == State.Close)
		{
			bool bCurrentMoveTo1 = false;
			bool bCurrentMoveTo2 = false;
			
			// 左开门移动速度... 
			Vector3 sPos1 = _SpriteLeft.transform.localPosition;
			sPos1.x += speed_x;
			if(sPos1.x > -MOVETO_X)
			{
				sPos1.x = -MOVETO_X;
				bCurrentMoveTo1 = true;
			}
			_SpriteLeft.transform.localPosition = sPos1;
			
			// 右开门移动速度... 
			Vector3 sPos2 = _SpriteRight.transform.localPosition;
			sPos2.x -= speed_x;
			if(sPos2.x < MOVETO_X)
			{
				sPos2.x = MOVETO_X;
				bCurrentMoveTo2 = true;
			}
			_SpriteRight.transform.localPosition = sPos2;
			
			// 阴影速度... 
			_SpriteShade.alpha -= speed_a;
			if(_SpriteShade.alpha >= MOVETO_A)
			{
				_SpriteShade.alpha = MOVETO_A;
			}
			
			// Panels swap only once both doors are shut, so the change happens behind them.
			if(bCurrentMoveTo1 && bCurrentMoveTo2)
			{
				_State = State.Waiting;
				
				// 替换界面...
				changePanelByDoor();
	
				// 延迟调用打开门...
				Invoke("WaitingToOpen", 0.5f);
			}
		}
		else if(_State == State.Open)
		{
			bool bCurrentMoveTo1 = false;
			bool bCurrentMoveTo2 = false;
			
			// 左开门移动速度... 
			Vector3 sPos1 = _SpriteLeft.transform.localPosition;
			sPos1.x -= speed_x;
			if(sPos1.x <= -START_X)
			{
				sPos1.x = -START_X;
				bCurrentMoveTo1 = true;
			}
			_SpriteLeft.transform.localPosition = sPos1;
			
			// 右开门移动速度... 
			Vector3 sPos2 = _SpriteRight.transform.localPosition;
			sPos2.x += speed_x;
			if(sPos2.x >= START_X)
			{
				sPos2.x = START_X;
				bCurrentMoveTo2 = true;
			}
			_SpriteRight.transform.localPosition = sPos2;
			
			// 阴影速度... 
			_SpriteShade.alpha += speed_a;
			if(_SpriteShade.alpha <= START_A)
			{
				_SpriteShade.alpha = START_A;
			}
			
			if(bCurrentMoveTo1 && bCurrentMoveTo2)
			{
				_State = State.NULL;
				finishDoorAnimation();
			}
		}
	}
	
	public void WaitingToOpen()
	{
		// A delayed call that arrives after a new startDoorAnimation has set Close does nothing.
		if(_State == State.Waiting)
		{
			_State = State.Open;
		}
	}
	
	/// <summary>
	/// The doors start from wherever they are, which after Awake or a finished Open is fully apart.
	/// </summary>
	public void	startDoorAnimation(GameObject objFrom, GameObject objTo)
	{
		_GameObject_From = objFrom;
		_GameObject_To   = objTo;
		
		_State = State.Close;
		
		this.gameObject.SetActive(true);
	}
	
	public void	changePanelByDoor()
	{
		_GameObject_From.SetActive(false);
		
		// Only the space and main panels get showLayer here; any other target is not shown.
		if(_GameObject_To.Equals(MainUIManager.instance._SpaceScene.gameObject))
		{
			MainUIManager.instance._SpaceScene.showLayer();
		}
		else if(_GameObject_To.Equals(MainUIManager.instance._MainScene.gameObject))
		{
			MainUIManager.instance._MainScene.showLayer();
		}
	}
	
	public void	finishDoorAnimation()
	{
		// When the target is the space panel, its typewriter message starts once the doors are
		// gone.
		if(_GameObject_To.Equals(MainUIManager.instance._SpaceScene.gameObject))
		{
			MainUIManager.instance._SpaceScene.updateText();
		}
		
		this.gameObject.SetActive(false);
	}
}
