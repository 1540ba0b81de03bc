// Stand-in for NGUI's UIToggle: an on/off state flipped by a click; toggles sharing a group are exclusive.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool hasStarted;

	/// <summary>Before Start a set only changes the starting state, as in NGUI.</summary>
	public bool value
	{
		get { return startsActive; }
		set
		{
			if (!hasStarted) startsActive = value;
			else Set(value);
		}
	}

	void OnEnable() => list.Add(this);
	void OnDisable() => list.Remove(this);

	void Start()
	{
		if (hasStarted) return;
		hasStarted = true;
		Set(startsActive, true);
	}

	void OnClick()
	{
		if (!enabled) return;
		if (group != 0 && value) return;
		value = !value;
	}

	void Set(bool v, bool force = false)
	{
		if (startsActive == v && !force) return;
		startsActive = v;
		if (v && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group && t.value) t.value = false;
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}
