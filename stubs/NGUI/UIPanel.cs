// Stand-in for NGUI's UIPanel: groups widgets; keeps alpha, depth and render-queue settings.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue { Automatic, StartAt, Explicit }

	public float alpha = 1f;
	public int depth;
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
}
