// Stand-in for NGUI's UIInput: a text field whose value shows in its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string text = "";

	public string value
	{
		get { return text; }
		set
		{
			text = value ?? "";
			if (label != null) label.text = text;
		}
	}
}
