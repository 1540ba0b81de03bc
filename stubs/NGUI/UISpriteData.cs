// Stand-in for NGUI's UISpriteData: one sprite's name and size within an atlas.
using System;

[Serializable]
public class UISpriteData
{
	public string name = "";
	public int width;
	public int height;
}
