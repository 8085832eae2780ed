using UnityEngine;

public class TestShow : MonoBehaviour 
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
		Debug.Log("TestShow OnClick ~~!!");

		_tutorialLayer.Show();
	}
}
