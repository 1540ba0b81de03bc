// Stand-in for NGUI's UIRoot: the top of a UI hierarchy; UIRoot.list holds the enabled roots.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public float pixelSizeAdjustment = 1f;

	void OnEnable()
	{
		list.RemoveAll(r => r == null);
		list.Add(this);
	}

	void OnDisable() => list.Remove(this);
}
