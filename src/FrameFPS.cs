using UnityEngine;

public class FrameFPS : MonoBehaviour
{
    public float _UpdateInterval = 0.5f;
    public bool _ShowFPS = true;
    private float _Timeleft;
    // Left time for current interval
    private float _Accum; // FPS accumulated over the interval
    private int _Frames; // Frames drawn over the interval

    private GUIText _text;

    void Awake()
    {
        _ShowFPS = false;

        _text = gameObject.GetComponent<GUIText>();
    }

    // Use this for initialization
    void Start()
    {

        gameObject.SetActive(_ShowFPS);

        _Timeleft = _UpdateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        _Timeleft -= Time.deltaTime;
        _Accum += Time.timeScale / Time.deltaTime;
        ++_Frames;

        // Interval ended - update GUI text and start new interval
        if (_Timeleft <= 0.0)
        {
            guiText.text = "FrameRate = " + (_Accum / _Frames).ToString("f2");
            _Timeleft = _UpdateInterval;
            _Accum = 0.0F;
            _Frames = 0;
        }
    }
}
