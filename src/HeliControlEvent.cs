/*
 * Routes two Easy Touch joysticks into HeliPhysics and shows guidance hints. The left stick drives
 * horizontalMove and upAndDown, and the right stick drives horizontalRotate and
 * beforeAndAfterMove. Handlers are attached in OnEnable and removed in OnDisable and OnDestroy.
 * While a stick is held, per-direction timers add up hold time between move events; once
 * one reaches trigerTimeToEvent, the matching GameCallUI hint fires and that timer restarts.
 * Releasing a stick zeroes its two physics inputs.
 */
using UnityEngine;

public class HeliControlEvent : MonoBehaviour {
    //直升机运动物理化
    //根据直升机运动的数值来触发用户引导
    //直升机以正常速度运动超过某个时间点会触发用户引导

    //设置触发时间点
    const float trigerTimeToEvent= 1.5f;
    public HeliPhysics heliPhysics;
    float x;
    float z;
    float angle;
    float _moveUpTime ;
    float _moveDownTime ;
    float _moveLeftTime ;
    float _moveRightTime ;
    float _goForwardTime ;
    float _goBackTime ;
    float _rotateLeftTime ;
    float _rotateRightTime ;
    float y = -1;//把手机指向朝下，让上下平移距离为零，避免要得最左边或最右边侧飞。

    float tempTime;
    float tempTime2;

    GameObject _NguiObject;
    GameCallUI _gameCallUI;

    // Use this for initialization
    void Start () 
    {
        // Overwrites any heliPhysics assigned in the Inspector with the component on this same
        // object.
        heliPhysics = GetComponent<HeliPhysics>();

    }
	
    void Awake()
    {

        // GameCallUI is looked up through the NGUI-tagged object; if either is missing,
        // _gameCallUI stays null and every hint call below is skipped by its null check.
        _NguiObject = GameObject.FindGameObjectWithTag("NGUI");
        if (_NguiObject)
        {
            _gameCallUI= _NguiObject.GetComponent<GameCallUI>();           
        }
        tempTime2 = Time.time;
    }

    // Update is called once per frame
    void Update () {
	    
	}


    #region 成员方法
    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable, so a disabled helicopter no
        // longer receives stick events; removing again in OnDestroy does nothing extra, because
        // removing an absent handler from a C# event has no effect.
        EasyJoystick.On_JoystickTouchStart += On_JoystickTouchStart;
        EasyJoystick.On_JoystickMoveStart += On_JoystickMoveStart;
        EasyJoystick.On_JoystickMove += On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
    }

    void OnDisable()
    {
        EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
        EasyJoystick.On_JoystickMoveStart -= On_JoystickMoveStart;
        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
    }

    void OnDestroy()
    {
        EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
        EasyJoystick.On_JoystickMoveStart -= On_JoystickMoveStart;
        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
    }

    void On_JoystickTouchStart(MovingJoystick move)
    {
    }

    void On_JoystickMoveStart(MovingJoystick move)
    {
        // Stamping tempTime when the left stick starts moving makes the first move event's hold
        // time count from the touch, not from the last release.
        if (move.joystickName == "EasyJoystickLeft")
        {
            //我们开始移动直升机了
            //当手指点到手柄的起始时间开始
            tempTime = Time.time;
        }
        else if (move.joystickName == "EasyJoystickRight")
        {
            tempTime2 = Time.time;
        }
    }

    void On_JoystickMove(MovingJoystick move)
    {
        {
            // Stick names must match the joystick objects' names exactly; events from any other
            // joystick are ignored.
            if (move.joystickName == "EasyJoystickLeft")
            {

                // Axis dominance works like this: x wins when |x| exceeds twice |y|, y wins when
                // |y| exceeds twice |x|, and otherwise both axes act. E.g. (0.8, 0.3): 0.4 > 0.3,
                // so only horizontalMove is set and upAndDown is forced to 0.
                if (Mathf.Abs(move.joystickAxis.x) / 2 > Mathf.Abs(move.joystickAxis.y))
                {
                    this.heliPhysics.horizontalMove = move.joystickAxis.x;
                    this.heliPhysics.upAndDown = 0;
                    if (move.joystickAxis.x < 0)
                    {
                        // Adds the time since the previous move event; the opposite direction's
                        // timer resets, so only unbroken holds in one direction count.
                        _moveLeftTime += Time.time - tempTime;
                        _moveRightTime = 0;
                        // At 1.5 seconds the hint fires and the timer restarts, so holding left
                        // shows the hint again after every further 1.5 seconds.
                        if (_moveLeftTime >= trigerTimeToEvent)
                        {
                            if (_gameCallUI)
                                _gameCallUI.MoveLeftCallUI();
                            _moveLeftTime = 0;
                        }

                    }
                    else if (move.joystickAxis.x > 0)
                    {
                        _moveRightTime += Time.time - tempTime;
                        _moveLeftTime = 0;
                        if (_moveRightTime >= trigerTimeToEvent)
                        {
                            if (_gameCallUI)
                                _gameCallUI.MoveRightCallUI();
                            _moveRightTime = 0;
                        }
                    }
                    // Vertical timers are cleared because this branch ignores the y axis.
                    _moveUpTime = 0;
                    _moveDownTime = 0;
                }
                else if (Mathf.Abs(move.joystickAxis.x) < Mathf.Abs(move.joystickAxis.y) / 2)
                {
                    this.heliPhysics.horizontalMove = 0;
                    this.heliPhysics.upAndDown = move.joystickAxis.y;
                    if (move.joystickAxis.y < 0)
                    {
                        _moveUpTime = 0;
                        _moveDownTime += Time.time - tempTime;
                        if (_moveDownTime >= trigerTimeToEvent)
                        {
                            if (_gameCallUI)
                                _gameCallUI.MoveDownCallUI();
                            _moveDownTime = 0;
                        }
                    }
                    else if (move.joystickAxis.y > 0)
                    {
                        _moveUpTime += Time.time - tempTime;
                        _moveDownTime = 0;
                        if (_moveUpTime >= trigerTimeToEvent)
                        {
                            if (_gameCallUI)
                                _gameCallUI.MoveUpCallUI();
                            _moveUpTime = 0;
                        }
                    }
                    _moveRightTime = 0;
                    _moveLeftTime = 0;
                }
                else
                {
                    // In the diagonal zone both axes drive the craft and both timer pairs keep
                    // running, each reset only by its own opposite direction.
                    heliPhysics.horizontalMove = move.joystickAxis.x;
                    if (move.joystickAxis.x < 0)
                    {
                        _moveLeftTime += Time.time - tempTime;
                        _moveRightTime = 0;
                        if (_moveLeftTime >= trigerTimeToEvent)
                        {
                            if (_gameCallUI)
                                _gameCallUI.MoveLeftCallUI();
                            _moveLeftTime = 0;
                        }
                    }
                    else if (move.joystickAxis.x > 0)
                    {
                        _moveRightTime += Time.time - tempTime;
                        _moveLeftTime = 0;
                        if (_moveRightTime >= trigerTimeToEvent)
                        {
                            if (_gameCallUI)
                                _gameCallUI.MoveRightCallUI();
                            _moveRightTime = 0;
                        }
                    }
                    heliPhysics.upAndDown = move.joystickAxis.y;
                    if (move.joystickAxis.y < 0)
                    {
                        _moveUpTime = 0;
                        _moveDownTime += Time.time - tempTime;
                        if (_moveDownTime >= trigerTimeToEvent)
                        {                      

                            if (_gameCallUI)
                                _gameCallUI.MoveDownCallUI();
                            _moveDownTime = 0;
                        }
                    }
                    else if (move.joystickAxis.y > 0)
                    {
                        _moveUpTime += Time.time - tempTime;
                        _moveDownTime = 0;
                        if (_moveUpTime > trigerTimeToEvent)
                        {
                            if (_gameCallUI)
                                _gameCallUI.MoveUpCallUI();
                            _moveUpTime = 0;
                        }
                    }
                }
                // Moving the stamp to now after every event is what makes the additions above
                // measure only the gap since the last event, rather than the whole hold again.
                tempTime = Time.time;
            }
            else if (move.joystickName == "EasyJoystickRight")
            {

                // The right stick uses the same dominance rule, but the axis left out is not
                // zeroed; it keeps whatever value the previous event wrote until the stick is
                // released.
                if (Mathf.Abs(move.joystickAxis.x) / 2 > Mathf.Abs(move.joystickAxis.y))
                {
                    heliPhysics.horizontalRotate = move.joystickAxis.x;
                    RotateTime(move.joystickAxis.x);
                    _goForwardTime = 0;
                    _goBackTime = 0;
                }
                else if (Mathf.Abs(move.joystickAxis.x) < Mathf.Abs(move.joystickAxis.y) / 2)
                {
                    heliPhysics.beforeAndAfterMove = move.joystickAxis.y;
                    GoTime(move.joystickAxis.y);
                    _rotateLeftTime = 0;
                    _rotateRightTime = 0;
                }
                else
                {
                    heliPhysics.beforeAndAfterMove = move.joystickAxis.y;
                    heliPhysics.horizontalRotate = move.joystickAxis.x;
                    GoTime(move.joystickAxis.y);
                    RotateTime(move.joystickAxis.x);
                }
                tempTime2 = Time.time;
            }
        }
    }

    void On_JoystickMoveEnd(MovingJoystick move)
    {
        // Only the released stick's outputs are zeroed; the hold timers are left as they are.
        if (move.joystickName == "EasyJoystickLeft")
        {
            heliPhysics.horizontalMove = 0;
            heliPhysics.upAndDown = 0;
        }
        else if (move.joystickName == "EasyJoystickRight")
        {
            heliPhysics.beforeAndAfterMove = 0;
            heliPhysics.horizontalRotate = 0;
        }
    }

    // The right stick's hold timers, kept as the left stick's are: the time since its last event
    // is added to the held direction, the opposite one restarts, and at trigerTimeToEvent the
    // matching GameCallUI hint fires and that timer restarts.
    void GoTime(float y)
    {
        if (y > 0)
        {
            _goForwardTime += Time.time - tempTime2;
            _goBackTime = 0;
            if (_goForwardTime >= trigerTimeToEvent)
            {
                if (_gameCallUI)
                    _gameCallUI.MoveForwardCallUI();
                _goForwardTime = 0;
            }
        }
        else if (y < 0)
        {
            _goBackTime += Time.time - tempTime2;
            _goForwardTime = 0;
            if (_goBackTime >= trigerTimeToEvent)
            {
                if (_gameCallUI)
                    _gameCallUI.MoveBackCallUI();
                _goBackTime = 0;
            }
        }
    }

    void RotateTime(float x)
    {
        if (x < 0)
        {
            _rotateLeftTime += Time.time - tempTime2;
            _rotateRightTime = 0;
            if (_rotateLeftTime >= trigerTimeToEvent)
            {
                if (_gameCallUI)
                    _gameCallUI.RotateToLeftCallUI();
                _rotateLeftTime = 0;
            }
        }
        else if (x > 0)
        {
            _rotateRightTime += Time.time - tempTime2;
            _rotateLeftTime = 0;
            if (_rotateRightTime >= trigerTimeToEvent)
            {
                if (_gameCallUI)
                    _gameCallUI.RotateToRightCallUI();
                _rotateRightTime = 0;
            }
        }
    }
    #endregion


    void InitGravity()
    {
    }


    bool judgeConterClockWise(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        float cross = (p3.x - p2.x) * (p1.y - p2.y) - (p3.y - p2.y) * (p1.x - p2.x);
        // A zero cross product, meaning collinear points, falls through to the counterclockwise
        // result.
        if (cross < 0)
        {
            //顺时针
            return false;
        }
        else
        {
            //逆时针
            return true;
        }
    }
}
