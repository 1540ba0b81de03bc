// Stand-in for Unity's coroutine and Invoke scheduler (game time, one step per frame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine) { methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.FindAll(c => c.owner == (object)owner && which(c))) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		// Runs the routine up to its next wait.
		static void Step(Coroutine c)
		{
			c.waitFor = null;
			c.atEndOfFrame = false;
			c.resumeAt = -1f;
			c.stepFrame = Time.frameCount;
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; return; }
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex)
				{
					Debug.LogException(ex);
					c.done = true;
					return;
				}
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) c.atEndOfFrame = true;
				else if (y is Coroutine || y is AsyncOperation) c.waitFor = y;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.done || c.owner.isDestroyed || !c.owner.gameObject.activeInHierarchy) return false;
			if (endOfFrame) return c.atEndOfFrame;
			if (c.atEndOfFrame || c.stepFrame == Time.frameCount) return false;
			if (c.resumeAt >= 0f) return Time.time >= c.resumeAt - 1e-4f;
			if (c.waitFor is Coroutine o) return o.done;
			if (c.waitFor is AsyncOperation op) return op.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (Ready(c, endOfFrame)) Step(c);
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });

		internal static void CancelInvoke(MonoBehaviour owner, string method) =>
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > Time.time + 1e-4f || !invokes.Contains(i)) continue;
				if (i.rate > 0f) i.at += i.rate;
				else invokes.Remove(i);
				if (!i.owner.isDestroyed) ScriptMessages.Call(i.owner, i.method, null, false);
			}
		}
	}
}
