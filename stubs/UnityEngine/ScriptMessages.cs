// Stand-in for Unity's message dispatch: calls script methods by name (any visibility), as SendMessage and the life cycle do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class ScriptMessages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
						&& !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		internal static bool Has(Component target, string name) => Find(target.GetType(), name).Length > 0;

		// Calls target.name(value) or target.name(); a message (SendMessage) may also reach name(T) with T's default.
		// An IEnumerator result starts as a coroutine when isMessage.
		internal static object Call(Component target, string name, object value, bool hasValue, bool isMessage = false)
		{
			MethodInfo[] ms = Find(target.GetType(), name);
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (hasValue ? 1 : 0));
			if (m == null && (hasValue || isMessage) && ms.Length > 0) m = ms[0];
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result = null;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			if (isMessage && result is IEnumerator en && target is MonoBehaviour mb) Engine.StartCoroutine(mb, en, name);
			return result;
		}

		internal static void Send(GameObject g, string name, object value, bool broadcast)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.isDestroyed) Call(c, name, value, value != null, true);
			if (broadcast)
				foreach (Transform t in g.transform.children.ToArray()) Send(t.gameObject, name, value, true);
		}
	}
}
