/*
 * Lazily creates one wrapper holding the current Unity Android activity, which AdColony uses to
 * call activity methods by name.
 */
using UnityEngine;

public class AndroidHandle
{
    /// <summary>
    /// Android 类
    /// </summary>
    private AndroidJavaClass _AndroidClass;

    /// <summary>
    /// Android引用类对象
    /// </summary>
    private AndroidJavaObject _AndroidObj;

    private static AndroidHandle _instance;

    public static AndroidHandle instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidHandle();
            }
            return _instance;
        }
    }

    private AndroidHandle()
    {
        // Resolves currentActivity once here; these JNI lookups work only on Android, so callers
        // check the platform before touching instance.
        _AndroidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        GUILog.instance.Log("_AndroidClass = " + _AndroidClass);
        _AndroidObj = _AndroidClass.GetStatic<AndroidJavaObject>("currentActivity");
        GUILog.instance.Log("_AndroidObj = " + _AndroidObj);
    }

    /// <summary>
    /// Android引用类对象
    /// </summary>
    public AndroidJavaObject obj
    {
        get
        {
            return _AndroidObj;
        }
    }
}
