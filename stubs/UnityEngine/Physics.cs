// Stand-in for Unity's physics: trigger enter/exit by bounds overlap each frame; raycasts hit nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() => touching.Clear();

		/// <summary>
		/// Never hits, whatever the arguments; Unity tests the ray against the scene's colliders.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(origin, direction, out hitInfo, maxDistance, -1);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(origin, direction, out hitInfo, float.PositiveInfinity, -1);

		internal static void Step()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in Engine.LiveObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider col && col.enabled && !c.isDestroyed) all.Add(col);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Here no Rigidbody is needed on either side, unlike Unity, which sends
					// trigger messages only when one of the pair has one; OnTriggerStay is never
					// sent here.
					if ((!a.isTrigger && !b.isTrigger) || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
				}
			HashSet<(Collider, Collider)> before = touching;
			touching = now;
			foreach ((Collider a, Collider b) in before)
				if (!now.Contains((a, b))) Tell(a, b, "OnTriggerExit");
			foreach ((Collider a, Collider b) in now)
				if (!before.Contains((a, b))) Tell(a, b, "OnTriggerEnter");
		}

		static void Tell(Collider a, Collider b, string message)
		{
			if (!a.isDestroyed && !b.isDestroyed)
			{
				a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider?.transform;
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value { get; set; }

		// Built-in names keep Unity's numbers; the project's own layers get 8, 9, ... in first-asked order.
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i >= 0 || names.Count >= 32) return i;
			names.Add(layerName);
			return names.Count - 1;
		}
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}
}
