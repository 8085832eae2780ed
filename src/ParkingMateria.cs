/*
 * Swaps the pad's material from materialstart to materialend once landing is allowed. In Teach
 * mode that happens when StepLayer reaches the Landing step, and in other modes when the roate
 * route object reports m_array.Count equal to m_num. Outside Teach mode with no roate object, the
 * start material stays.
 */
using UnityEngine;

public class ParkingMateria : MonoBehaviour {

    private RoateControl rt;
    private bool routeDone = false;
    public Material materialstart;
    public Material materialend;

    void Start()
    {
        // Set before the route lookup, so the pad shows the start material even when no route
        // exists.
        renderer.material= materialstart;
        GameObject obj = GameObject.Find("roate");
        if (obj == null)
        {
            return;
        }
        rt = obj.GetComponent<RoateControl>();
        string text = string.Empty;
        text += rt.m_array.Count;
        Debug.Log(text);
    }

	// Update is called once per frame
	void Update () {
        //判断改材质是否应该显示（指定路线才显示）

        if (GameConfig.nGameMode == GameMode.Teach)
        {
            if (StepLayer.instance.getStep() == StepLayer.Step.Landing)
            {
                renderer.material = materialend;
            }
        }else if (rt != null)
        {
            if (rt.m_array.Count == rt.m_num)
            {
                // routeDone is set and cleared in the same frame, so the end material is assigned
                // again each frame while the counts match.
                routeDone = true;
            }

            if (routeDone)
            {
                string text = string.Empty;
                text += rt.m_array.Count;
                renderer.material = materialend;
                routeDone = false;
            }
        }
	}
}
