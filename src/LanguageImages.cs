/*
 * Swaps the language suffix on sprite names so the art matches GameConfig.nLanguage. At Start it
 * handles a UISprite if one is present, otherwise a UIImageButton. Each name goes through
 * adjustName to drop any existing suffix and getFullName to add the current one, so the same
 * object works whichever suffix it was authored with.
 */
using UnityEngine;

public class LanguageImages : MonoBehaviour {
	public bool _updateSize = true;
	
	void Start()
	{
		UISprite sprite = this.gameObject.GetComponent<UISprite>();
		if(sprite)
		{
			// Returns here so an object with both components only has its sprite updated.
			updateSprite(sprite, _updateSize);
			return;
		}
		UIImageButton imagebutton = this.gameObject.GetComponent<UIImageButton>();
		if(imagebutton)
		{
			updateImageButton(imagebutton);
			return;
		}
	}
	
	public void updateSprite(UISprite sprite, bool updateSize = false)
	{
		if(!sprite)
		{
			return;
		}
		string name = sprite.spriteName;
		string tempName = adjustName(name);
		name = getFullName(tempName);
		sprite.spriteName = name;
		if(updateSize)
		{
			// Resizes the sprite to the new image's native size instead of keeping the old
			// dimensions.
			sprite.MakePixelPerfect();
		}
	}
	private void updateImageButton(UIImageButton imagebutton)
	{
		if(!imagebutton)
		{
			return;
		}
		string name_n = imagebutton.normalSprite;
		string name_h = imagebutton.hoverSprite;
		string name_p = imagebutton.pressedSprite;
		string name_d = imagebutton.disabledSprite;
		string tempName_n = adjustName(name_n);
		string tempName_h = adjustName(name_h);
		string tempName_p = adjustName(name_p);
		string tempName_d = adjustName(name_d);
		name_n = getFullName(tempName_n);
		name_h = getFullName(tempName_h);
		name_p = getFullName(tempName_p);
		name_d = getFullName(tempName_d);
		imagebutton.normalSprite = name_n;
		imagebutton.hoverSprite = name_h;
		imagebutton.pressedSprite = name_p;
		imagebutton.disabledSprite = name_d;
		// Sets the displayed sprite now so it matches the renamed state sprites: the normal sprite
		// when enabled, the disabled one otherwise.
		if(imagebutton.isEnabled)
		{
			imagebutton.target.spriteName = imagebutton.normalSprite;
		}
		else
		{
			imagebutton.target.spriteName = imagebutton.disabledSprite;
		}
	}	
	/// <summary>
	/// Matches three casings of each suffix: "_CN", "_cn" and "_Cn" drop three characters, while
	/// "_ENG", "_Eng" and "_eng" drop four. So "start_eng" becomes "start", and other names pass
	/// through unchanged.
	/// </summary>
	private string adjustName(string fullname)
	{
		string name = fullname;
		if(fullname.EndsWith("_CN") || fullname.EndsWith("_cn") || fullname.EndsWith("_Cn"))
		{
			name = fullname.Substring(0,fullname.Length-3);
		}
		else if(fullname.EndsWith("_ENG")|| fullname.EndsWith("_Eng") || fullname.EndsWith("_eng"))
		{
			name = fullname.Substring(0,fullname.Length - 4);
		}
		return name;
	}
	/// <summary>
	/// Chinese appends "_CN" and any other language appends "_ENG", so "start" becomes "start_CN"
	/// or "start_ENG".
	/// </summary>
	private string getFullName(string name)
	{
		if(GameConfig.nLanguage == Language.Chinese)
		{
			name = name + "_CN";
		}
		else
		{
			name = name + "_ENG";
		}
		return name;
	}
}
