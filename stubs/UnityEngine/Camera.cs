// Stand-in for Unity's Camera: keeps its fields, projects points like a camera; draws nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public RenderTexture targetTexture;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.LiveObjects())
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>
		/// Read-only here, always the screen's ratio, where Unity lets aspect be set.
		/// </summary>
		public float aspect => (float)Screen.width / Screen.height;

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float x, y;
			if (orthographic) { x = l.x / (orthographicSize * aspect); y = l.y / orthographicSize; }
			else
			{
				float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = l.z == 0f ? 1e-5f : l.z;
				x = l.x * f / aspect / z;
				y = l.y * f / z;
			}
			// The view always fills the whole screen here; Unity also applies the camera's
			// viewport rect.
			return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float x = s.x / Screen.width * 2f - 1f, y = s.y / Screen.height * 2f - 1f;
			Vector3 l;
			if (orthographic) l = new Vector3(x * orthographicSize * aspect, y * orthographicSize, s.z);
			else
			{
				float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				l = new Vector3(x * s.z * aspect / f, y * s.z / f, s.z);
			}
			return transform.rotation * l + transform.position;
		}
	}

	[RequireComponent(typeof(Camera))]
	public class GUILayer : Behaviour
	{
	}

	public class FlareLayer : Behaviour
	{
	}
}
