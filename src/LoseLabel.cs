using UnityEngine;

public class LoseLabel : MonoBehaviour {
	private const string spriteName_cn = "lose_cn_txt";
	private const string spriteName_en = "lose_txt";
	private UISprite _sprite;
	
	void Awake()
	{
		_sprite = GetComponent<UISprite>();
		if(_sprite)
		{
			if(GameConfig.nLanguage == Language.Chinese)
			{
				_sprite.spriteName = spriteName_cn;
			}
			else
			{
				_sprite.spriteName = spriteName_en;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
