// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas; keeps its name, atlas and fill.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
	public float fillAmount = 1f;

	/// <summary>The atlas entry for spriteName; without one (no art here) the sprite's own size.</summary>
	public UISpriteData GetAtlasSprite()
	{
		UISpriteData data = atlas != null ? atlas.GetSprite(spriteName) : null;
		return data ?? new UISpriteData { name = spriteName, width = width, height = height };
	}
}
