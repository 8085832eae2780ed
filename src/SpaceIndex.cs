using UnityEngine;

public class SpaceIndex : MonoBehaviour {
		
	#region Public...
	/// <summary>
	/// 通信环索引...
	/// </summary>
	public int				 _Index;
	/// <summary>
	/// 显示小飞机...
	/// </summary>
	public UISprite 		 _Choice;
	/// <summary>
	/// 关卡数字...
	/// </summary>
	public UISprite			 _Num;
	/// <summary>
	/// 按钮...
	/// </summary>
	public UIImageButton 	 _ImageButton;
	
	#endregion

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateSpace()
	{
		if(_Index <= GameSave.instance.getOpenSpace())
		{
			if(GameConfig.nSpace == _Index)
			{
				_Choice.gameObject.SetActive(true);
			}
			else
			{
				_Choice.gameObject.SetActive(false);
			}
			
			// UnLock...
			_ImageButton.isEnabled = true;
			
			updateNun(true);
		}
		else
		{
			// Lock...
			_ImageButton.isEnabled = false;
			_Choice.gameObject.SetActive(false);

			updateNun(false);
		}
		
		if(_ImageButton.isEnabled)
		{
			_ImageButton.target.spriteName = _ImageButton.normalSprite;
		}
		else
		{
			_ImageButton.target.spriteName = _ImageButton.disabledSprite;
		}
		
		_ImageButton.target.MakePixelPerfect();
	}
	
	/// <summary>
	/// 更新数字...
	/// </summary>
	void updateNun(bool unlock)
	{
		if(unlock)
		{
			// Normal...
			_Num.spriteName = "Num"+(_Index+1)+"_Nor";
		}
		else
		{
			// Disabled...
			_Num.spriteName = "Num"+(_Index+1)+"_Dis";
		}
	}
	
	/// <summary>
	/// OnClick...
	/// </summary>
	void OnClick()
	{
		SpacePanel.instance.OnSpace(_Index);
	}
}
