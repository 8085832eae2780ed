/*
 * Keeps a numbered, rolling text log that survives scene loads.
 */
using UnityEngine;
using System.Collections;

public class GUILog : MonoBehaviour
{

    private int index = 0;
    private static GUILog _instance;

    public static GUILog instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("GUILog").AddComponent<GUILog>();
            }
            return _instance;
        }
    }

    string _text = "Log:";

    ArrayList _ArrayList = new ArrayList();

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void Log(string str)
    {
        // Each entry gets a running number and a newline, e.g. the third call with "x" stores
        // "3.x\n".
        string entry = str = ++index + "." + str + "\n";
        _ArrayList.Add(entry);
        // Only the 30 newest entries are kept; the 31st call drops entry 1, and _text is rebuilt
        // from what remains.
        if (_ArrayList.Count > 30)
        {
            _ArrayList.RemoveAt(0);
        }
        _text = string.Empty;
        for (int i = 0; i < _ArrayList.Count; i++)
        {
            _text += (string)_ArrayList[i];
        }
    }
}
