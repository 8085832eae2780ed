/*
 * Trigger on a landing pad that decides when the player's helicopter finishes a level. While the
 * player stays inside, Teach mode completes the Landing step. Other modes require the route object
 * named roate to be complete or absent, and Story mode also needs the HeliLand hit flag, after
 * which the level finishes once and ExamUIManager is told. isLevelUp stops the completion from
 * running again.
 */
using UnityEngine;

public class ParkingController : MonoBehaviour 
{
    public bool isLevelUp;
    private PlayerManager _playerManager;

    private RoateControl rt;
    private float time;

    void Start()
    {
        isLevelUp = false;

        // The route tracker is optional, and without an object named roate the pad accepts
        // landings with no route check.
        GameObject obj = GameObject.Find("roate");
        if (obj)
        {
            rt = obj.GetComponent<RoateControl>();
        }
    }

	// Update is called once per frame
	void Update () 
    {
	}

    void OnTriggerStay(Collider other)
    {
        string strLayerName = LayerMask.LayerToName(other.transform.root.gameObject.layer);

        // Only colliders whose root object is on the Player layer count.
        if (other.transform.root.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            _playerManager = other.transform.root.GetComponent<PlayerManager>();
            if (_playerManager)
            {
                // time grows while the player stays inside and is set back to zero on exit or on
                // completion.
                time += Time.deltaTime;


                if (GameConfig.nGameMode == GameMode.Teach)
                {
                    // Runs on each stay event for as long as StepLayer still reports Landing.
                    if (StepLayer.instance.getStep() == StepLayer.Step.Landing)
                    {
                        OnLeveUp(other);
                        StepLayer.instance.CallBack_Complete(StepLayer.Step.Landing);
                    }
                }
                else
                {
                    //关卡（非教学和主菜单）
                    if (rt == null || rt.m_array.Count == rt.m_num)
                    {
                        // Reached when there is no route object or m_array.Count equals m_num;
                        // completion is further limited to Story mode and to the first time.
                        if (!isLevelUp && GameConfig.nGameMode == GameMode.Story)
                        {

                            // IsLevelUp checks the HeliLand hit flag on the helicopter model, so
                            // hovering inside the trigger alone does not finish the level.
                            if (IsLevelUp(other))
                            {
                                time = 0;
                                OnLeveUp(other);
                                isLevelUp = true;
                                //在停机坪关卡完成之后，必须按 按钮 进入座舱视角
                                if (!PlayerManager.Instance.isHeliOut)
                                {
                                    // Switches to the cockpit view if the helicopter was still in
                                    // the outside view.
                                    PlayerManager.Instance.ChangeView();
                                }
                                //在关卡完成之后，所有旋翼失去控制
                                if (transform.root != transform)
                                {
                                    // When the pad is a child object, the collider is moved under
                                    // the pad's root and its rigidbody removed, so physics no
                                    // longer moves it.
                                    other.transform.parent = transform.root;
                                    Destroy(other.rigidbody);
                                }
                                ExamUIManager.instance.OnLevelUp();
                            }

                        }
                    }
                    else
                    {
                        // Arriving before the route is done shows the warning layer in Story mode
                        // and only logs in other modes.
                        Debug.Log("请按指定路线飞行！！！");
                        if (GameConfig.nGameMode == GameMode.Story)
                        {
                            WarnLayer.instance.showLayer();
                        }
                    }
                }
            }
            else
            {
                Debug.Log("_playerManager is null ~~~!");
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        string strLayerName = LayerMask.LayerToName(other.transform.root.gameObject.layer);
        if (other.transform.root.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            time = 0;
        }
    }

    /// <summary>
    /// 是否落地
    /// </summary>
    bool IsLevelUp(Collider other)
    {
        bool result = false;

        if (other.transform.root.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            PlayerManager _playerManager = other.transform.root.GetComponent<PlayerManager>();
            // Requires a PlayerManager on the player root whose helicopter model carries HeliLand,
            // or this line throws.
            if (_playerManager._heliPhysics.heliModel.GetComponent<HeliLand>().hit == true)
            {
                return true;
            }
        }

        return result;
    }

    void OnLeveUp(Collider other)
    {
        // Uses the collider's direct parent rather than the root, so the collider must sit right
        // under the PlayerManager object.
        PlayerManager playerManager = other.transform.parent.GetComponent<PlayerManager>();
        HeliPhysics heliPhysical = playerManager._heliPhysics;
        heliPhysical.OnLevelUp();
    }

    void Reset()
    {
        // Clears the flag so that the pad can complete a level again.
        isLevelUp = false;
    }
}
