using UnityEngine;

public class TeachEnemy : MonoBehaviour 
{
    private GameObject  _NguiObject;

    private GameCallUI  _gameCallUI;
	// Use this for initialization
	void Start () 
    {

        _NguiObject = GameObject.FindGameObjectWithTag("NGUI");
        if (_NguiObject)
        {
            _gameCallUI = _NguiObject.GetComponent<GameCallUI>();  
        }
        
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        if (_gameCallUI)
        {

        }
    }
}
