/*
 * Turns a round touch joystick, placed from the right and bottom screen edges, into
 * heliPhysics.horizontalRotate and beforeAndAfterMove. setRect sizes the square background from
 * areaRadius and dpi, centres the knob in it and derives DragRadius. A touch that starts on the
 * background captures its finger. On_TouchDown clamps the finger's offset from the centre to
 * DragRadius, moves the knob there and writes both axes. On_TouchUp frees the finger, recentres
 * the knob through setRect and zeroes the axes. OnGUI draws the parts, keeps the background
 * reserved with EasyTouch and flashes a hint one DragRadius from the centre toward the wanted
 * direction.
 */
using UnityEngine;



public class HandleDirection : MonoBehaviour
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

	/// <summary>
	/// Multiplied by dpi, this gives the background's full width and height.
	/// </summary>
	public float areaRadius; //操作区域半径大小


	public Texture2D handleTex;
	public Texture2D handleBackTex;
	public Texture2D handleBackGroundTex;
  public Texture2D handleTeachTex;
  public Rect handleTeachRect;
  private float time_flashing = 0.5f;
  private float time_flash_Auto = 6.0f;
  float temp_time = 0.0f;
  float temp_time_Auto = 0.0f;

  private bool isDrawTeachTex = true;

  private Rect handleRect;
  private Rect handleBackRect;

  public float DragRadius = 10.0f;
  /// <summary>
  /// Static, so a single drag state is shared by every HandleDirection. It is separate from
  /// Handle.isDraged.
  /// </summary>
  public static bool isDraged = false;

  public HandleTeach handleTeach = HandleTeach.NORMAL;

  private HeliPhysics heliPhysics;
  /// <summary>
  /// The finger's offset from the joystick centre in bottom-up screen pixels, clamped to
  /// DragRadius.
  /// </summary>
  private Vector2 joystickTouch;
  private static HandleDirection _instance;
  public static HandleDirection instance
  {
    get
    {
      return _instance;
    }
  }

  void OnEnable()
  {
    EasyTouch.On_TouchStart += On_TouchStart;
    EasyTouch.On_TouchUp += On_TouchUp;
    EasyTouch.On_TouchDown += On_TouchDown;
  }

  void OnDisable()
  {
    EasyTouch.On_TouchStart -= On_TouchStart;
    EasyTouch.On_TouchUp -= On_TouchUp;
    EasyTouch.On_TouchDown -= On_TouchDown;
    if (Application.isPlaying) {
      EasyTouch.RemoveReservedArea(handleBackRect);
    }
  }

  void OnDestroy()
  {
    EasyTouch.On_TouchStart -= On_TouchStart;
    EasyTouch.On_TouchUp -= On_TouchUp;
    EasyTouch.On_TouchDown -= On_TouchDown;
    if (Application.isPlaying) {
      EasyTouch.RemoveReservedArea(handleBackRect);
    }
  }
  void Awake()
  {
    // The last instance to wake becomes instance. heliPhysics stays unassigned when no object
    // named Player exists.
    _instance = this;
    setRect ();

    if (GameObject.Find("Player")) {
      heliPhysics = GameObject.Find("Player").GetComponent<PlayerManager>()._heliPhysics;
    }
  }

  void setRect(){
    float dpi = Screen.dpi;
    if (dpi == 0.0f) {
      dpi = 96.0f;
    }
    // x is measured from the right edge, unlike Handle, which measures from the left. A dpi of 0
    // falls back to 96, as in Handle.
    handleBackRect.width = areaRadius*dpi;
    handleBackRect.height = handleBackRect.width;
    handleBackRect.x = Screen.width - pointx  * dpi - handleBackRect.width /2.0f;
    handleBackRect.y = Screen.height - pointy * dpi - handleBackRect.height /2.0f;

    // On screens taller than 4 inches the size and both offsets double.
    if (Screen.height / dpi > 4.0f) {
        handleBackRect.width = areaRadius*dpi * 2;
        handleBackRect.height = handleBackRect.width;
        handleBackRect.x = Screen.width - pointx * dpi * 2 - handleBackRect.width / 2.0f;
        handleBackRect.y = Screen.height - pointy * dpi * 2 - handleBackRect.height / 2.0f;
      }

    // For areaRadius 1 at 100 dpi, the background is 100 px, the knob 40 px and DragRadius 30. The
    // knob's edge can therefore reach 30 + 20 = 50 px from the centre, which is exactly the
    // background's edge.
    handleRect.width = handleBackRect.width * 0.4f;
    handleRect.height = handleBackRect.height * 0.4f;
    handleRect.x = handleBackRect.x  + handleBackRect.width / 2.0f - handleRect.width / 2.0f*1.0f;
    handleRect.y = handleBackRect.y  + handleBackRect.height / 2.0f - handleRect.height / 2.0f*1.0f;

    DragRadius = handleBackRect.width * 0.3f;
  }

  void Update (){
  }

  void FixedUpdate() {
  }
  void UpdateJoystick()
  {
  }

  void On_TouchStart(Gesture gesture)
  {
    // Only a touch that begins on the background captures the joystick. Later events from other
    // fingers are ignored.
    if (gesture.IsInRect(handleBackRect, true)&&enable && isActivated) {
      padelFingerIndex = gesture.fingerIndex;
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
    // The centre is flipped into bottom-up screen coordinates to match gesture.position.
    Vector2 joystickCenter = new Vector2(handleBackRect.x + handleBackRect.width / 2.0f, Screen.height - (handleBackRect.y + handleBackRect.height / 2.0f));

    if (gesture.fingerIndex == padelFingerIndex) {
      // When resetFingerExit is false the finger is followed anywhere. When it is true, leaving
      // the DragRadius circle releases the joystick through On_TouchUp.
      if ((gesture.position - joystickCenter).sqrMagnitude < DragRadius * DragRadius&& resetFingerExit|| !resetFingerExit) {
        joystickTouch = new Vector2(gesture.position.x, gesture.position.y) - joystickCenter;
        // Offsets beyond DragRadius are scaled back onto the circle: with DragRadius 30, an offset
        // of (60, 0) becomes (30, 0).
        if ((joystickTouch / DragRadius).sqrMagnitude > 1.0f) {
          joystickTouch.Normalize();
          joystickTouch *= DragRadius;
        }

        // The knob's top-left corner is converted back to GUI coordinates, so the knob is centred
        // on the clamped offset.
        handleRect.x = joystickCenter.x + joystickTouch.x - handleRect.width / 2.0f;
        handleRect.y = Screen.height - (joystickCenter.y + joystickTouch.y + handleRect.height / 2.0f);


        // An offset mostly along one axis drives only that axis, and a diagonal one drives both.
        // With DragRadius 30, (30, 10) gives rotate 1 and move 0, while (20, 15) gives rotate
        // about 0.67 and move 0.5. Pushing up gives a positive beforeAndAfterMove.
        if (Mathf.Abs (joystickTouch.x) / 2.0f > Mathf.Abs(joystickTouch.y)) {
          heliPhysics.horizontalRotate = joystickTouch.x / DragRadius;
          heliPhysics.beforeAndAfterMove = 0;
        } else if (Mathf.Abs (joystickTouch.x) < Mathf.Abs(joystickTouch.y) / 2.0f) {
          heliPhysics.horizontalRotate = 0;
          heliPhysics.beforeAndAfterMove = joystickTouch.y / DragRadius;
        } else {
          heliPhysics.beforeAndAfterMove = joystickTouch.y / DragRadius;
          heliPhysics.horizontalRotate = joystickTouch.x / DragRadius;
        }

      } else {
        On_TouchUp(gesture);
      }
    }
  }

  void On_TouchUp(Gesture gesture)
  {
    if (!isActivated) {
      return;
    }
    // setRect recentres the knob, and the axes are zeroed, so the helicopter stops turning and
    // moving.
    if (gesture.fingerIndex == padelFingerIndex) {
      padelFingerIndex = -1;
      isDraged = false;
      setRect ();
      heliPhysics.beforeAndAfterMove = 0;
      heliPhysics.horizontalRotate = 0;
    }
  }

  void OnGUI()
  {
    if (enable) {
      GUI.depth = guiDepth;
      if (showDebugArea && Application.isEditor) {
      }

      // While active, the background rect is re-registered with EasyTouch on every GUI call.
      if (isActivated) {
        if (Application.isPlaying) {
          EasyTouch.RemoveReservedArea (handleBackRect);
          EasyTouch.AddReservedArea (handleBackRect);
        }
      } else {
        if (Application.isPlaying) {
          EasyTouch.AddReservedArea (handleBackRect);
        }
      }

      if (handleBackTex) {
        GUI.DrawTexture (handleBackRect, handleBackTex);
      }
      if (handleTex) {
        GUI.DrawTexture (handleRect, handleTex);
      }

      // The hint's timers count once a frame, on its repaint event.
      if (Event.current.type != EventType.Repaint) return;
      // The hint is the same size as the knob. Its position below starts from the knob's rest
      // corner.
      handleTeachRect.width = handleBackRect.width * 0.4f;
      handleTeachRect.height = handleBackRect.height * 0.4f;
					// With a StepLayer present, the flash timer always runs, and the current step
					// picks the direction.
					if (StepLayer.instance)
					{
						temp_time += Time.deltaTime;
						if (temp_time >= time_flashing)
						{
							isDrawTeachTex = !isDrawTeachTex;
							temp_time = 0.0f;
						}
						StepLayer.Step curStep = StepLayer.instance.getStep();
            if (curStep == StepLayer.Step.Forward)
            {
							// Forward raises the hint by DragRadius, Back lowers it, and Left and
							// Right shift it sideways.
							handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f;
							handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f - DragRadius;
              DrawTeachTex();
            }
            else if (curStep == StepLayer.Step.Back)
            {
              handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f;
              handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f + DragRadius;
              DrawTeachTex();
            }
            else if (curStep == StepLayer.Step.Left)
            {
              handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f - DragRadius;
              handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f;
              DrawTeachTex();
            }
            else if (curStep == StepLayer.Step.Right)
            {
              handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f + DragRadius;
              handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f;
              DrawTeachTex();
            }

					}
					else
					{
				// Without a StepLayer, each handleTeach direction flashes and falls back to NORMAL
				// after time_flash_Auto seconds.
				if (handleTeach == HandleTeach.FORWORD)
				{

					{
						temp_time += Time.deltaTime;
						temp_time_Auto += Time.deltaTime;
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
							handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f;
							handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f - DragRadius;
						DrawTeachTex();
				}
				else if (handleTeach == HandleTeach.BACK)
				{
					{
						temp_time += Time.deltaTime;
						temp_time_Auto += Time.deltaTime;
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
					handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f;
					handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f + DragRadius;
					DrawTeachTex();


				}
				else if (handleTeach == HandleTeach.LEFT)
				{
					{
						temp_time += Time.deltaTime;
						temp_time_Auto += Time.deltaTime;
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
					handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f - DragRadius;
					handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f;
					DrawTeachTex();
				}
				else if (handleTeach == HandleTeach.RIGHT)
				{
					{
						temp_time += Time.deltaTime;
						temp_time_Auto += Time.deltaTime;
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
					handleTeachRect.x = handleBackRect.x + handleBackRect.width / 2.0f - handleRect.width / 2.0f * 1.0f + DragRadius;
					handleTeachRect.y = handleBackRect.y + handleBackRect.height / 2.0f - handleRect.height / 2.0f * 1.0f;
					DrawTeachTex();
				}
			}
    }

  }
  /// <summary>
  /// Draws nothing when no texture is assigned or during the hidden half of the flash.
  /// </summary>
  private void DrawTeachTex()
  {
    if (handleTeachTex && isDrawTeachTex)
    {
      GUI.DrawTexture(handleTeachRect, handleTeachTex);
    }
  }

  void OnDrawGizmos()
  {

  }

  public void ShowAnimation(HandleTeach teach)
  {
	  // Clearing both timers and showing the texture makes a new hint start visible and run its
	  // full duration.
	  handleTeach = teach;
	  temp_time_Auto = 0.0f;
	  temp_time = 0.0f;

	  isDrawTeachTex = true;
  }
}
