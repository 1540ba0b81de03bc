// Stand-in for Unity's object bookkeeping: the live scene, Awake/OnEnable/OnDisable, Destroy at frame end.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<GameObject> liveObjects = new List<GameObject>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static bool MakingTemplate;

		internal static void Register(GameObject g)
		{
			g.live = true;
			liveObjects.Add(g);
		}

		internal static List<GameObject> LiveObjects() => liveObjects.FindAll(g => !g.isDestroyed);

		// Brings the life-cycle state of every script under g in line with its active/enabled state.
		internal static void Refresh(GameObject g)
		{
			if (!g.live || g.isDestroyed) return;
			foreach (Component c in g.components.ToArray()) Refresh(c);
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void Refresh(Component c)
		{
			if (!(c is MonoBehaviour b) || b.isDestroyed || !b.gameObject.live) return;
			bool act = b.gameObject.activeInHierarchy;
			if (act && !b.awoken)
			{
				b.awoken = true;
				ScriptMessages.Call(b, "Awake", null, false);
				if (b.isDestroyed) return;
			}
			act = b.gameObject.activeInHierarchy;
			bool on = act && b.enabled;
			if (on && !b.enabledSent)
			{
				b.enabledSent = true;
				ScriptMessages.Call(b, "OnEnable", null, false);
			}
			else if (!on && b.enabledSent)
			{
				b.enabledSent = false;
				ScriptMessages.Call(b, "OnDisable", null, false);
			}
			if (!act) StopCoroutines(b, x => true);
		}

		internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

		static void RunDestroyQueue()
		{
			List<(Object obj, float at)> due = destroyQueue.FindAll(d => d.at <= Time.time + 1e-4f);
			destroyQueue.RemoveAll(d => d.at <= Time.time + 1e-4f);
			foreach ((Object obj, float at) d in due)
				if (!d.obj.isDestroyed) DestroyNow(d.obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject g)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(g, tree);
				foreach (GameObject o in tree)
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour b && b.enabledSent) { b.enabledSent = false; ScriptMessages.Call(b, "OnDisable", null, false); }
				foreach (GameObject o in tree)
					foreach (Component c in o.components.ToArray())
						Kill(c);
				foreach (GameObject o in tree) { o.isDestroyed = true; liveObjects.Remove(o); }
				g.transform.parentTf?.children.Remove(g.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b && b.enabledSent) { b.enabledSent = false; ScriptMessages.Call(b, "OnDisable", null, false); }
				Kill(c);
				c.gameObject.components.Remove(c);
			}
			else if (!(obj is Transform)) obj.isDestroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.awoken) ScriptMessages.Call(b, "OnDestroy", null, false);
				StopCoroutines(b, x => true);
				CancelInvoke(b, null);
			}
			c.isDestroyed = true;
		}

		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, into);
		}
	}
}
