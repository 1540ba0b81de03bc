// Stand-in for NGUI's UIScrollView, with the game's own scrollMoving hook (told the content point now at the centre).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnScrollMoving(Vector2 center);

	public OnScrollMoving scrollMoving;

	public void UpdateScrollbars(bool recalculateBounds) { }
}
