// Stand-in for NGUI's UITweener: moves a value from `from` to `to` over `duration` (game time, or unscaled when ignoreTimeScale), then fires onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float sign = 1f;
	float waited;
	bool begun;

	public void PlayForward() => Play(true);

	public void Play(bool forward = true)
	{
		sign = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		begun = false;
		waited = 0f;
		factor = sign < 0f ? 1f : 0f;
		Sample(factor, false);
	}

	public void AddOnFinished(EventDelegate.Callback call) => EventDelegate.Add(onFinished, call);

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!begun) { begun = true; waited = 0f; }
		if (waited < delay) { waited += dt; return; }
		factor += (duration > 0f ? dt / duration : 1f) * sign;
		if (style == Style.Loop && factor > 1f) factor -= Mathf.Floor(factor);
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			sign = -sign;
		}
		if (style == Style.Once && (factor >= 1f || factor <= 0f))
		{
			factor = Mathf.Clamp01(factor);
			Sample(factor, true);
			enabled = false;
			begun = false;
			UITweener prev = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = prev; }
		}
		else Sample(factor, false);
	}

	/// <summary>Applies the eased factor to the tweened value.</summary>
	public void Sample(float f, bool isFinished)
	{
		f = Mathf.Clamp01(f);
		switch (method)
		{
			case Method.EaseIn: f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f)); break;
			case Method.EaseOut: f = Mathf.Sin(0.5f * Mathf.PI * f); break;
			case Method.EaseInOut: f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI); break;
			case Method.BounceIn: f = 1f - Bounce(1f - f); break;
			case Method.BounceOut: f = Bounce(f); break;
		}
		// Unlike NGUI, whose Sample also runs the eased factor through the tweener's
		// animationCurve, here the eased factor goes straight to OnUpdate.
		OnUpdate(f, isFinished);
	}

	static float Bounce(float x)
	{
		if (x < 1f / 2.75f) return 7.5625f * x * x;
		if (x < 2f / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
		if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
		x -= 2.625f / 2.75f;
		return 7.5625f * x * x + 0.984375f;
	}

	protected abstract void OnUpdate(float f, bool isFinished);

	/// <summary>Adds (or reuses) a tween of type T on go, set to run from now over duration.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.sign = 1f;
		tw.factor = 0f;
		tw.begun = false;
		tw.enabled = true;
		return tw;
	}
}
