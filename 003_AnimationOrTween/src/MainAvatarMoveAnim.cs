/*
 * Slides this object along x to a target over duration seconds, then calls an optional callback
 * with caller data. StartMove works out a constant speed from the current gap. Update moves by
 * that speed each frame until the time runs out, then snaps to the target.
 */
using UnityEngine;

public class MainAvatarMoveAnim : MonoBehaviour
{
	public float duration = 0.5f;
	
	private float tx;
	private bool start;
	private float realSpeed;
	private float time;
	private endCallback callback;
	private object data;

	public void StartMove(float targetX, endCallback call = null, object d = null)
	{
		tx = targetX;
		start = true;
		float x = transform.position.x;
		// Moving from 11.61 to 3.61 with duration 0.5 gives a speed of -16 per second.
		float s = targetX - x;
		realSpeed = s/duration;
		time = 0;
		callback = call;
		data = d;
	}

	public void ClickAvator()
	{
		// A click plays the model animation only when window 3000 is current and no slide is
		// running.
		if (WindowManager.GetCurrentWindow() != 3000)
		{
			return;
		}
		if (!start)
		{
            Singleton<MainAvatarManager>.Instance.PlayAvateAnim();
			Singleton<SDKManager>.Instance.doClickEvent(AnalyticsEvent.CLICK_MAIN_JIESUO);
		}
	}
	
	void Update()
	{
		if (start)
		{
			time += Time.deltaTime;
			transform.Translate(Time.deltaTime*realSpeed, 0, 0);
			if (time >= duration)
			{
				start = false;
				// Snapping removes drift from frame timing. y and z are fixed at 0 and 38, the
				// values MainAvatarManager.Init gives the parent.
				transform.position = new Vector3(tx, 0, 38);
				if (callback != null)
				{
					callback(data);
				}
			}
		}
	}
	
	public delegate void endCallback(object data);
}
