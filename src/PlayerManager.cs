/*
 * Per-scene holder for the player helicopter, reached through the static Instance set in Awake. It
 * switches between the outside model and the cockpit view by showing heli_inner or the outer
 * renderer, and it passes the choice and camera_point to FollowCamera.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public HeliPhysics _heliPhysics;
    HeliLand heliland;
    public FollowCamera followCamera;
    public Transform heli_inner;
    public Transform heli_outer;
    public Transform camera_point;
    static public bool n3DSound = true;
    static PlayerManager _instance;
    public bool isHeliOut = true;
    public static PlayerManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        // Copies the saved sound setting each time a manager wakes.
        n3DSound = GameSave.instance.sound;
    }

    void Start()
    {
        heliland = _heliPhysics.heliModel.GetComponent<HeliLand>();
        // Applies the starting view from isHeliOut before any toggle.
        ChangeView(isHeliOut);
    }

    void PlayerInit()
    {
        _heliPhysics.Init();
    }

    public void ChangeView()
    {
        // View changes are ignored unless the camera is in HANDLE or HELI_INNER mode.
        if (followCamera.cameraMode != FollowCamera.CAMERAMODE.HANDLE && followCamera.cameraMode != FollowCamera.CAMERAMODE.HELI_INNER)
        {
            return;
        }
        isHeliOut = !isHeliOut;
        ChangeView(isHeliOut);
    }

    void ChangeView(bool b)
    {
        heli_inner.gameObject.SetActive(!b);
        heli_outer.GetComponent<MeshRenderer>().enabled = b;
        // Entering the cockpit plays the in-plane sound, and switching to the outside plays
        // nothing.
        if (!b)
        {
            //左右内外视角传送声音
            SoundControl.instance.PlayerInPlaneSound();
        }
        followCamera.ChangeView(b, camera_point);
    }

}
