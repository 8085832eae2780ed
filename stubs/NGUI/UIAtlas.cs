// Stand-in for the NGUI plug-in's atlas: UIAtlas, UISpriteData and NGUIMath.ConvertToTexCoords.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in spriteList) if (s != null && s.name == name) return s;
		return null;
	}

	// No replacement atlases here, so two atlases are related only when they are the same one.
	public static bool CheckIfRelated(UIAtlas a, UIAtlas b)
	{
		return a != null && b != null && a == b;
	}
}

public static class NGUIMath
{
	// Pixel rectangle (x, y from the texture's top-left) to a 0..1 UV rectangle (v from the bottom).
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		if (width == 0 || height == 0) return rect;
		return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
	}
}
