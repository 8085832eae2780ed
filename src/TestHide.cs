using UnityEngine;

public class TestHide : MonoBehaviour 
{
	public TutorialLayer _tutorialLayer;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnClick()
	{
		Debug.Log("TestHide OnClick~~~!!~");

		_tutorialLayer.Hide();
	}
}
