// Stand-in for NGUI's UIViewport: fits a camera's view to an area seen through sourceCamera.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}
