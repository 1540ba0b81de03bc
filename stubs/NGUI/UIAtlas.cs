// Stand-in for NGUI's UIAtlas: a named list of sprites (no texture).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) => spriteList.Find(s => s.name == name);
}
