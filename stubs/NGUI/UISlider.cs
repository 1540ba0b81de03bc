// Stand-in for NGUI's UISlider: a 0..1 value; a change runs its onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public static UISlider current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float amount = 1f;

	public float value
	{
		get { return amount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == amount) return;
			amount = v;
			UISlider prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}
}
