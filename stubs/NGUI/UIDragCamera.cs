// Stand-in for NGUI's UIDragCamera: passes drags on this object to a UIDraggableCamera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
