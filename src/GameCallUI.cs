/*
 * Receives NGUI button callbacks in the tutorial level and reports each finished action to
 * StepLayer.instance.CallBack_Complete with a matching step value. The TeachUI component on the
 * same object is cached in Start and only tested in StopSpecifiedLocation, and the up and left
 * move handlers report nothing.
 */
using UnityEngine;


/// <summary>
/// 引导关的 NGUI 按钮功能
/// </summary>
public class GameCallUI : MonoBehaviour
{
    /// <summary>
    /// 引导脚本
    /// </summary>
    private TeachUI     _teachUI;
    // Use this for initialization
    void Start()
    {
        _teachUI    = GetComponent<TeachUI>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void MoveUpCallUI()
    {

    }
    public void MoveDownCallUI()
    {
        StepLayer.instance.CallBack_Complete(StepLayer.Step.Down);
    }
    public void MoveLeftCallUI()
    {

    }
    public void MoveRightCallUI()
    {
        StepLayer.instance.CallBack_Complete(StepLayer.Step.Right);
    }


    public void MoveForwardCallUI()
    {

        StepLayer.instance.CallBack_Complete(StepLayer.Step.Forward);
    }
    public void MoveBackCallUI()
    {

        StepLayer.instance.CallBack_Complete(StepLayer.Step.Back);
    }


    public void RotateToLeftCallUI()
    {

        // Rotating left reports Step.Left, the same value a left move would use.
        StepLayer.instance.CallBack_Complete(StepLayer.Step.Left);
    }
    public void RotateToRightCallUI()
    {

        // Sends Step.Right, the same value MoveRightCallUI sends, so the argument alone does not
        // tell the two buttons apart.
        StepLayer.instance.CallBack_Complete(StepLayer.Step.Right);
    }


    /// <summary>
    /// 获得紫钻事件
    /// </summary>
    public void ObtainPurpleDiamond()
    {
        StepLayer.instance.CallBack_Complete(StepLayer.Step.PickUp);
    }
    /// <summary>
    /// 记录特殊位置事件
    /// 停止事件
    /// </summary>
    public void ToCertainPosition()
    {
        // Landing is the step that ParkingController also completes when the helicopter stays on
        // the pad in Teach mode.
        StepLayer.instance.CallBack_Complete(StepLayer.Step.Landing);
    }
    public void StopSpecifiedLocation()
    {
        if (_teachUI)
        {
        }
    }
}
