using UnityEngine;

public class ScreenAdaptation : MonoBehaviour
{
	public static Vector2	 _scale = Vector2.one;
    // Use this for initialization
    void Start()
    {
        camera.aspect = 4f / 3f;
        UIRoot root = this.gameObject.transform.root.GetComponent<UIRoot>();
        if (root)
        {
            root.manualHeight = 768;
        }

        //Set Scale...
		if(_scale == Vector2.one)
		{
			_scale.x = camera.pixelWidth/1024.0f;
			_scale.y = camera.pixelHeight/768.0f;
		}
    }

    // Update is called once per frame
    void Update()
    {

    }
}
