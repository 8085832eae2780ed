/*
 * Turns a vertical touch slider into the helicopter's climb input, heliPhysics.upAndDown. setRect
 * converts the inch-based position and size into pixel rectangles. padelBGRect is drawn as the
 * background, padelRect takes touches and is reserved with EasyTouch, and padelDragRect is the
 * knob that moves between minHeight and maxHeight around the rest point startY. A touch that
 * starts in padelRect captures its finger, On_TouchDown moves the knob and writes upAndDown,
 * On_TouchUp frees the finger, and LateUpdate then slides the knob back to startY. OnGUI draws the
 * parts and a flashing hint chosen by StepLayer or by ShowAnimation.
 */
using UnityEngine;

public class Handle : MonoBehaviour
{
	public bool enable = true;
	public bool showDebugArea = true;
	public bool isActivated = true;
	public bool autoMatic = true;

	public int padelFingerIndex = -1;
  public bool resetFingerExit = false;
  public int guiDepth;

  public float pointx;
  public float pointy;
  public float width;
  public float height;//长条宽度

  public Texture2D padelNormalTexture;
  public Texture2D padelDragTexture;
  public Texture2D TeachTex;
  /// <summary>
  /// The hint texture toggles on or off every time_flashing seconds. A hint started by
  /// ShowAnimation lasts time_flash_Auto seconds before handleTeach returns to NORMAL.
  /// </summary>
  private float time_flashing = 0.5f;
  private float time_flash_Auto = 6.0f;
  float temp_time = 0.0f;
  float temp_time_Auto = 0.0f;
  private Texture2D padelCurTexture;

  private bool isDrawTeachTex =true;
  public Texture2D bgTexture;

  public Rect TeachTexRect;
  public Rect padelDragRect;
  private Rect padelBGRect;
  private Rect padelRect;

  private float minHeight;
  /// <summary>
  /// Static, so a single drag state is shared by every Handle; Reset clears it too.
  /// </summary>
  public static bool isDraged = false;
  private float startY;
  private float maxHeight;
  public HandleTeach handleTeach = HandleTeach.NORMAL;

  private float alltime = 0.2f; //自动回复时间
  private HeliPhysics heliPhysics;

  private static Handle _instance;
  public static Handle instance {
    get {
      return _instance;
    }
  }

	public void setEnable(bool b)
	{
		enable = b;
	}
  void Awake ()
  {
    // The last Handle to wake becomes instance. heliPhysics stays unassigned when no object named
    // Player exists.
    _instance = this;
    setRect();

    padelCurTexture = padelNormalTexture;
    if (GameObject.Find("Player")) {
      heliPhysics = GameObject.Find("Player").GetComponent<PlayerManager>()._heliPhysics;
    }
  }


	/// <summary>
	/// Sets the rectangle.
	/// </summary>
	/// <param name="x">距离左边缘的x距离</param>
	/// <param name="y">距离底边缘的y距离</param>
	/// <param name="w">内容框的宽度</param>
	/// <param name="h">内容框的高度</param>
  public void setRect(float x ,float y ,float w,float h){
    pointx = x;
    pointy = y;
    width = w;
    height = h;
    setRect ();
  }

  void setRect(){
    // Screen.dpi is 0 when the platform cannot report it, and 96 is used in that case.
    float dpi = Screen.dpi;
    if (dpi == 0.0f) {
      dpi = 96.0f;
    }
    padelBGRect.width = width * dpi;
    padelBGRect.height = height * dpi;
    padelBGRect.x = pointx * dpi - padelBGRect.width / 2.0f;
    padelBGRect.y = Screen.height - pointy * dpi - padelBGRect.height / 2.0f;
    
    // On screens taller than 4 inches every size and offset doubles. For example, 1000 px at 200
    // dpi is 5 inches, so a width of 0.5 gives 200 px instead of 100.
    if (Screen.height / dpi > 4.0f)
    {
      padelBGRect.width = width * dpi * 2;
      padelBGRect.height = height * dpi * 2;
      padelBGRect.x = pointx * dpi *2 - padelBGRect.width / 2.0f;
      padelBGRect.y = Screen.height - pointy * dpi *2 - padelBGRect.height / 2.0f;
    }
    // padelRect, the touch and reserved area, is 1.8 times as wide and 1.2 times as tall as the
    // background and is centred on it.
    padelRect.width = padelBGRect.width *1.8f;
    padelRect.height = padelBGRect.height *1.2f;
    padelRect.x = padelBGRect.x +(padelBGRect.width - padelRect.width)*0.5f;
    padelRect.y =padelBGRect.y  +(padelBGRect.height - padelRect.height)*0.5f;
    padelDragRect.width = padelBGRect.width *2;
    padelDragRect.height = padelDragRect.width * 0.48f;
    padelDragRect.x = padelBGRect.x + padelBGRect.width /2.0f - padelDragRect.width / 2.0f * 1.0f;
    padelDragRect.y = padelBGRect.y + padelBGRect.height /2.0f - padelDragRect.height / 2.0f*1.5f;

    // The knob's top may rise a quarter of its height above the background, and its bottom stays a
    // quarter of its height inside the background's bottom. For a background at y 0 with height
    // 200 and width 50, the knob is 100 by 48 px, minHeight is -12, maxHeight is 140 and startY is
    // 64. The knob position set just above is also 64, so it starts at rest.
    minHeight = padelBGRect.y-  padelDragRect.height/4.0f;
    maxHeight = padelBGRect.y + padelBGRect.height - padelDragRect.height * 1.25f;
    startY = (minHeight+maxHeight)/2.0f;
  }
  
	private void OnEnable()
	{
    EasyTouch.On_TouchStart += On_TouchStart;
    EasyTouch.On_TouchDown += On_TouchDown;
    EasyTouch.On_TouchUp += On_TouchUp;
	}

  void OnDisable()
  {
    UnsubscribeEvent();
  }

  void OnDestroy()
  {
    UnsubscribeEvent();
  }

  void UnsubscribeEvent()
  {
    EasyTouch.On_TouchStart -= On_TouchStart;
    EasyTouch.On_TouchDown -= On_TouchDown;
    EasyTouch.On_TouchUp -= On_TouchUp;
    if (Application.isPlaying) {
      EasyTouch.RemoveReservedArea(padelRect);
    }
  }

  void On_TouchStart(Gesture gesture)
  {
    // Only a touch that begins inside padelRect captures the slider. Its finger index is stored,
    // so other fingers are ignored until that finger lifts.
    if (gesture.IsInRect(padelRect, true) && enable && isActivated) {
      padelFingerIndex = gesture.fingerIndex;
      padelCurTexture = padelDragTexture;
      isDraged = true;
    }
  }

  void On_TouchDown(Gesture gesture)
  {
    if (!enable) {
      return;
    }
    if (!isActivated) {
      return;
    }
    if (!isDraged) { 
      return; 
    }
    if (gesture.fingerIndex == padelFingerIndex) {
      // gesture.position counts y from the bottom while GUI rects count from the top, hence the
      // flip.
      float curY = Screen.height - gesture.position.y;
      
      // The knob is centred on the finger and clamped to the range. With the numbers above, a
      // finger at curY 0 is at or below -12 + 24, so y becomes minHeight.
      if (curY <= minHeight + padelDragRect.height / 2.0f) {
        padelDragRect.y = minHeight;
      }else if (curY >= maxHeight + padelDragRect.height / 2) {
        padelDragRect.y = maxHeight;
      }else {
        padelDragRect.y = curY - padelDragRect.height / 2.0f;
      }

      float speed = 0;
      // Because startY is the midpoint, speed runs from 0 at rest to 1 at either end. With the
      // numbers above, y 140 gives 76 / 76 = 1.
      speed = Mathf.Abs(padelDragRect.y - startY) / ((maxHeight - minHeight)*0.5f);

      // A larger y is lower on screen, so dragging down gives a negative upAndDown and dragging up
      // a positive one.
      if(padelDragRect.y > startY) {
        heliPhysics.upAndDown = -speed;
      }else {
        heliPhysics.upAndDown =  speed;
      }
    }
  }

   void On_TouchUp(Gesture gesture)
  {
    if (!isActivated) {
      return;
    }
    // Only the capturing finger releases the slider. The knob is left in place for LateUpdate to
    // slide back.
    if (gesture.fingerIndex == padelFingerIndex) {
      padelFingerIndex = -1;
      isDraged = false;
      padelCurTexture = padelNormalTexture;
    }
  }

  float moveSpeed = 0.0f;
    void LateUpdate()
    {

        if (!enable)
        {
            return;
        }
        if (isDraged)
        {
            return;
        }

        // Exact equality works because the steps below snap y to startY instead of stepping past
        // it.
        if (padelDragRect.y == startY)
        {
            return;
        }
        float endY;
        float deltaTime = 0;
        endY = padelDragRect.y;

        deltaTime = Time.deltaTime;

        // Each step is the half-travel times deltaTime/alltime, so a knob at either end returns in
        // about alltime seconds. With the numbers above, 76 px at 60 fps moves about 6.3 px per
        // frame.
        moveSpeed = Mathf.Abs(maxHeight - startY) * deltaTime / alltime;

        if (endY > startY)
        {
            if (endY - moveSpeed <= startY)
            {
                padelDragRect.y = startY;
            }
            else
            {
                padelDragRect.y -= (moveSpeed);
            }
        }
        else
        {
            if (endY + moveSpeed >= startY)
            {
                padelDragRect.y = startY;
            }
            else
            {
                padelDragRect.y += (moveSpeed);
            }
        }
        // upAndDown is zeroed on every frame the knob is still returning, so climbing or
        // descending stops as soon as the finger lifts.
        heliPhysics.upAndDown = 0;
    }



	void OnGUI()
	{
		if (enable)
		{
			GUI.depth = guiDepth;

			if (showDebugArea && Application.isEditor)
			{
				// In the editor the rects are rebuilt on every GUI call, so edited inch values
				// show at once.
				setRect ();
				GUI.Box(padelRect, string.Empty);
				GUI.Box(padelDragRect, string.Empty);

			}

			// While active, padelRect is re-registered with EasyTouch on every GUI call; while
			// inactive it is only removed.
			if (isActivated) {
				if (Application.isPlaying) {
					EasyTouch.RemoveReservedArea(padelRect);
					EasyTouch.AddReservedArea(padelRect);
				}
			}else {
				if (Application.isPlaying) {
					EasyTouch.RemoveReservedArea(padelRect);
				}
			}

			if (bgTexture)
			{
				GUI.DrawTexture(padelBGRect, bgTexture);

			}
			if (padelCurTexture)
			{
				GUI.DrawTexture(padelDragRect, padelCurTexture);
			}

			// The hint's timers count once a frame, on its repaint event.
			if (Event.current.type != EventType.Repaint) return;
			// With a StepLayer present, the flash timer always runs, and the hint is drawn at the
			// knob's lowest position only during the Down step.
			if (StepLayer.instance)
			{
				TeachTexRect.x = padelDragRect.x;
				TeachTexRect.width = padelDragRect.width;
				TeachTexRect.height = padelDragRect.height;
				{
					temp_time += Time.deltaTime;
					if (temp_time >= time_flashing)
					{
						isDrawTeachTex = !isDrawTeachTex;
						temp_time = 0.0f;
					}
				}
				if (StepLayer.instance.getStep() == StepLayer.Step.Down)
				{
					TeachTexRect.y = maxHeight;
						if (TeachTex && isDrawTeachTex)
						{
							GUI.DrawTexture(TeachTexRect, TeachTex);
						}
				}
			}
			else
			{
				TeachTexRect.x = padelDragRect.x;
				TeachTexRect.width = padelDragRect.width;
				TeachTexRect.height = padelDragRect.height;
                // Without a StepLayer, DOWN places the hint at maxHeight and UP places it at
                // minHeight. Either one flashes and falls back to NORMAL after time_flash_Auto
                // seconds.
                if (handleTeach == HandleTeach.DOWN)
                {
                    TeachTexRect.y = maxHeight;
                    {
                        temp_time += Time.deltaTime;
                        temp_time_Auto += Time.deltaTime;
                        Debug.Log("temp_time = " + temp_time);
                        if (temp_time >= time_flashing)
                        {
                            isDrawTeachTex = !isDrawTeachTex;
                            temp_time = 0.0f;
                        }
                        if(temp_time_Auto >= time_flash_Auto)
                        {
                                handleTeach = HandleTeach.NORMAL;
                                temp_time_Auto = 0.0f;
                        }
                    }
                    if (TeachTex && isDrawTeachTex)
                    {
                        GUI.DrawTexture(TeachTexRect, TeachTex);
                    }
                }
				else if (handleTeach == HandleTeach.UP)
				{
					TeachTexRect.y = minHeight;
					{
						temp_time += Time.deltaTime;
						temp_time_Auto += Time.deltaTime;
						Debug.Log("temp_time = " + temp_time);
						if (temp_time >= time_flashing)
						{
							isDrawTeachTex = !isDrawTeachTex;
							temp_time = 0.0f;
						}
						if (temp_time_Auto >= time_flash_Auto)
						{
							handleTeach = HandleTeach.NORMAL;
							temp_time_Auto = 0.0f;
						}
					}
					if (TeachTex && isDrawTeachTex)
					{
						GUI.DrawTexture(TeachTexRect, TeachTex);
					}
				}
			}

		}
	}
    //显示辅助效果
    // HandleTeach 
    //1，HandleTeach.NORMAL  关闭辅助效果
    // 2， HandleTeach.UP   显示操纵杆向上
    // 3， HandleTeach.DOWN  显示操纵杆向下

    public void ShowAnimation(HandleTeach teach)
    {
		// Clearing both timers and showing the texture makes a new hint start visible and run its
		// full duration.
		handleTeach = teach;
		temp_time_Auto = 0.0f;
		temp_time = 0.0f;

		isDrawTeachTex = true;

    }


    public void Reset()
    {
        // setRect also returns the knob to startY, so LateUpdate has nothing left to move.
        isDraged = false;
        heliPhysics.upAndDown = 0;
        setRect();
    }
}
