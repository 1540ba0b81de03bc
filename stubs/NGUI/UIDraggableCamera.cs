// Stand-in for NGUI's UIDraggableCamera: a camera dragged within the bounds of rootForBounds.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
}
