/*
 * Shows caller-supplied text on a label and destroys its own game object on request.
 */
using UnityEngine;

public class SuspendTipsWindow : MonoBehaviour
{

	public UILabel label;

	#region Public Method
	public void SetWindowText( string text )
	{
		label.text = text;
	}

	public void DestoryWindow()
	{
		Destroy( gameObject );
	}
	#endregion
}
