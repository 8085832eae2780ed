/*
 * Test driver. It finds the body and three rotor objects by name at start. Every physics step it
 * then spins the rotors by fixed angles and moves or turns the body from the keyboard. Only one
 * key acts per step, checked in the order W, A, S, D, then the arrow keys.
 */
using UnityEngine;

public class TestHeliController : MonoBehaviour {
	
	public GameObject helicopter;
	public GameObject rotor01,rotor02,rotor03;
	
	// Use this for initialization
	void Start () {
		helicopter = GameObject.Find ("Body");
		rotor01 = GameObject.Find ("Rotor01");
		rotor02 = GameObject.Find ("Rotor02");
		rotor03 = GameObject.Find ("Rotor03");
	}
	
	void FixedUpdate () {
		
		
		// These are fixed angles per step, not scaled by time: at 50 steps per second a rotor
		// turns 500 degrees per second.
		rotor01.transform.Rotate(new Vector3(0f,-10f,0f));
		rotor02.transform.Rotate(new Vector3(0f,-10f,0f));
		
		rotor03.transform.Rotate(new Vector3(10f,0f,0f));
		
		if(Input.GetKey (KeyCode.W))
			helicopter.transform.Translate(Vector3.forward * Time.deltaTime * 5f);
		else if(Input.GetKey (KeyCode.A))
			helicopter.transform.Rotate(new Vector3(0f,-2f,0f));
		else if(Input.GetKey (KeyCode.S))
			helicopter.transform.Translate(Vector3.forward * Time.deltaTime * -5f);
		else if(Input.GetKey (KeyCode.D))
			helicopter.transform.Rotate(new Vector3(0f,2f,0f));
		else if(Input.GetKey (KeyCode.UpArrow))
			helicopter.transform.Translate(0f,0.1f,0f);
		else if(Input.GetKey (KeyCode.DownArrow))
			helicopter.transform.Translate(0f,-0.1f,0f);
		else if(Input.GetKey (KeyCode.LeftArrow))
			helicopter.transform.Translate(-0.1f,0f,0f);
		else if(Input.GetKey (KeyCode.RightArrow))
			helicopter.transform.Translate(0.1f,0f,0f);
		if(Input.GetKeyUp (KeyCode.W))
		{
		}
	}
}
