/*
 * Runs a missile button with a cooldown over the shared HeliSystem.missilesNumber count. Start
 * deactivates the button and starts the timer. Update reactivates it once cdTime seconds have
 * passed and missiles remain. A "Fire2" button-down spends one missile and restarts the timer.
 */
using UnityEngine;

public class Fire2Button : MonoBehaviour {

	// Use this for initialization
	private EasyButton fire2;

    public float cdTime = 3; // 导弹的cd时间

    private Texture2D normalTexture; // 导弹按钮初始化贴图
    private Rect drawRect; // 绘制选中矩形区域

    private float curTime; // 记录当前时间，用作计时器

	void Start () {
        fire2 = GetComponent<EasyButton>();
        // Starting the timer here holds back the first shot for cdTime seconds as well.
        curTime = Time.time;
        fire2.isActivated = false;
        fire2.isUseCD = true;
    }
	
	// Update is called once per frame
	void Update () {
        // While cooling down, fire2.w gets elapsed/cdTime: 1.5 s into a 3 s cooldown gives 0.5.
        // Afterwards it is 1 while missiles remain and 0 once they run out.
        if (Time.time - curTime >= cdTime)
        {
            // 导弹数量不等于0
            if(HeliSystem.missilesNumber > 0)
            {
                fire2.isActivated = true;
                fire2.w = 1.0f; // 填充
            }
            else
            {
                fire2.isActivated = false;
                fire2.w = 0.0f;
            }
        }
        else
        {
            // 计算填充百分比
            fire2.w = (Time.time - curTime) / cdTime;
        }
    }

    void OnEnable()
    {
        // The events are static, so the handlers are removed in both OnDisable and OnDestroy;
        // removing a handler that is not subscribed does nothing.
        EasyButton.On_ButtonPress += On_ButtonPress;
        EasyButton.On_ButtonUp += On_ButtonUp;
        EasyButton.On_ButtonDown += On_ButtonDown;
    }

    void OnDisable()
    {
        EasyButton.On_ButtonPress -= On_ButtonPress;
        EasyButton.On_ButtonUp -= On_ButtonUp;
        EasyButton.On_ButtonDown -= On_ButtonDown;
    }

    void OnDestroy()
    {
        EasyButton.On_ButtonPress -= On_ButtonPress;
        EasyButton.On_ButtonUp -= On_ButtonUp;
        EasyButton.On_ButtonDown -= On_ButtonDown;
    }

     void On_ButtonDown(string buttonName)
    {
        // A press with no missiles left changes neither the timer nor the count.
        if(buttonName == "Fire2" && HeliSystem.missilesNumber > 0)
        {
            // 记录时间
            curTime = Time.time;
            fire2.isActivated = false;
            HeliSystem.missilesNumber -= 1;
        }
    }

    void On_ButtonPress(string buttonName)
    {

    }

    void On_ButtonUp(string buttonName)
    {

    }


 

}
