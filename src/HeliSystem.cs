using UnityEngine;

public class HeliSystem : MonoBehaviour {

    static public int bulletNumber = 1000;                                    //子弹数
    static public int missilesNumber = 50;                                   //导弹数

	// Use this for initialization
    void Start()
    { 
    }
	
	// Update is called once per frame
    void Update()
    {
    }
}
