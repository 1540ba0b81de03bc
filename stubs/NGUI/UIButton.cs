// Stand-in for NGUI's UIButton: on a click, when enabled, runs its onClick list (UIButton.current is set meanwhile).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color defaultColor = Color.white;
	public string hoverSprite;
	public string pressedSprite;
	[SerializeField] string normal;
	[SerializeField] internal bool buttonEnabled = true;

	/// <summary>As in NGUI, a disabled button also turns its collider off, so touches miss it.</summary>
	public bool isEnabled
	{
		get { return enabled && buttonEnabled; }
		set
		{
			buttonEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
		}
	}

	/// <summary>The sprite shown at rest; setting it shows it on this object's sprite.</summary>
	public string normalSprite
	{
		get { return normal; }
		set
		{
			normal = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
