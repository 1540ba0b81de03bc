// Stand-in for NGUI's UICamera: the event source. Tap(go) does a whole touch on an object as UICamera would after
// a raycast hit it: OnPress(true), OnPress(false), then OnClick, sent as messages to the object; Drag/Release a held, moved touch.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Vector2 lastTouchPosition = Vector2.zero;
	static Camera cam;

	/// <summary>The camera of the UICamera that handles touches (the first enabled one).</summary>
	public static Camera currentCamera
	{
		get
		{
			if (cam == null)
			{
				UICamera uc = FindObjectOfType<UICamera>();
				cam = uc != null ? uc.GetComponent<Camera>() : null;
			}
			return cam;
		}
		set { cam = value; }
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A touch on go; false (nothing sent) when go is inactive or its collider or button is disabled,
	/// as a touch would then miss it.</summary>
	public static bool Tap(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		UIButton btn = go.GetComponent<UIButton>();
		if (btn != null && !btn.buttonEnabled) return false;

		Camera c = currentCamera;
		lastTouchPosition = c != null ? (Vector2)c.WorldToScreenPoint(go.transform.position) : Vector2.zero;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}

	/// <summary>A touch put down on go and moved by delta screen units: OnPress(true), then OnDrag; Release lifts it.</summary>
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Camera c = currentCamera;
		Vector2 at = c != null ? (Vector2)c.WorldToScreenPoint(go.transform.position) : Vector2.zero;
		lastTouchPosition = new Vector2(at.x + delta.x, at.y + delta.y);
		Notify(go, "OnPress", true);
		Notify(go, "OnDrag", delta);
		return true;
	}

	/// <summary>Lifts the touch Drag put down: OnDragEnd, then OnPress(false).</summary>
	public static void Release(GameObject go)
	{
		Notify(go, "OnDragEnd", null);
		Notify(go, "OnPress", false);
	}
}
