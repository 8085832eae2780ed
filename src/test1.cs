using UnityEngine;

public class test1 : MonoBehaviour {


    private Animator animator;


	// Use this for initialization
	void Start () {
        animator = this.gameObject.GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () {

	}
}
