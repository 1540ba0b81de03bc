// Stand-in for NGUI's TweenScale: tweens transform.localScale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	/// <summary>
	/// Vector3.Lerp clamps f to 0..1 here, unlike NGUI, which lets a curve overshoot.
	/// </summary>
	protected override void OnUpdate(float f, bool isFinished) => transform.localScale = Vector3.Lerp(from, to, f);

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return tw;
	}
}
