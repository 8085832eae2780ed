/*
 * Runs the space-selection panel. showLayer clears the message, refreshes each SpaceIndex and
 * positions the map for GameConfig.nSpace. Clicking an open space selects it and types out its
 * description through a freshly added TypewriterEffect.
 */
using UnityEngine;

public class SpacePanel : MonoBehaviour {
		
	#region Public...

	/// <summary>
	/// The spaces.
	/// </summary>
	public SpaceIndex[] 	 _Spaces = new SpaceIndex[3];
	public UISprite			 _Map;
	
	public UILabel			 _LabelMessage;
	
	#endregion
	
	private static SpacePanel _instance;
    public static SpacePanel instance 
	{
        get 
		{
            return _instance;
        }
    }
	
	public void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void showLayer()
	{
		this.gameObject.SetActive(true);
		
		// 清空...
		_LabelMessage.text = string.Empty;
		
		TypewriterEffect tw = _LabelMessage.GetComponent<TypewriterEffect>();
		     // Removing the effect stops any message still typing from the last visit.
		     if(tw != null){ DestroyObject(tw); }
		
		// 更新...
		for(int i = 0;i < _Spaces.Length;i++)
		{
			_Spaces[i].updateSpace();
		}
		
		Vector3 pTransMap = _Map.transform.localPosition;
		
		// 所有太阳系统...
		if(GameConfig.nSpace == 0)
		{
			// Map x stays within MapController's drag limits: spaces 0 and 1 show the -512 end and
			// any later space the -818 end.
			pTransMap.x = -512;
		}
		else if(GameConfig.nSpace == 1)
		{
			pTransMap.x = -512;
		}
		else
		{
			pTransMap.x = -818;
		}
		_Map.transform.localPosition = pTransMap;
	}
	
	public void backToSpace()
	{
		// 更新...
		for(int i = 0;i < _Spaces.Length;i++)
		{
			_Spaces[i].updateSpace();
		}
	}
	
	/// <summary>
	/// OnSpace...
	/// </summary>
	public void OnSpace(int index)
	{
		// Indexes above the highest open space are ignored.
		if(index <= GameSave.instance.getOpenSpace())
		{
			GameConfig.nSpace = index; 
			
			// 更新...
			for(int i = 0;i < _Spaces.Length;i++)
			{
				_Spaces[i].updateSpace();
			}
			
			// 更新文本...
			updateText();
		}
	}
	
	/// <summary>
	/// 打字效果...
	/// </summary>
	public void updateText()
	{		
		string message = LanguageText.instance.messageOfExplainOfSpace(GameConfig.nSpace);
		
		// An empty message returns before clearing, so any text already shown stays.
		if(message.Equals(string.Empty))
		{
			return;
		}
		
		// 清空...
		_LabelMessage.text = string.Empty;
		
		TypewriterEffect tw = _LabelMessage.GetComponent<TypewriterEffect>();
		     if(tw != null){ DestroyObject(tw); }
		
		// 增加组件...
		tw = _LabelMessage.gameObject.AddComponent<TypewriterEffect>();
		
		// 控制文本速度...
		tw.charsPerSecond = 40;
		
		// 赋值...
		_LabelMessage.text = message;
	}
}
