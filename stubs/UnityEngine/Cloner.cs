// Stand-in for Unity's Instantiate: deep copy of a GameObject tree; references inside the tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject g) return CloneLive(g, new Dictionary<object, object>(), position, rotation);
			if (original is Component c)
			{
				Dictionary<object, object> map = new Dictionary<object, object>();
				CloneLive(c.gameObject, map, position, rotation);
				return (Object)map[c];
			}
			Object copy = original.Copy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneLive(GameObject src, Dictionary<object, object> map, Vector3? position, Quaternion? rotation)
		{
			GameObject root;
			bool was = Engine.MakingTemplate;
			Engine.MakingTemplate = true;
			try
			{
				root = CloneTree(src, map);
				foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is Component from && !(from is Transform)) CopyFields(from, kv.Value, map, 0);
			}
			finally { Engine.MakingTemplate = was; }
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			foreach (object o in map.Values)
				if (o is GameObject g) Engine.Register(g);
			Engine.Refresh(root);
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.SetActiveQuiet(src.activeSelf);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.isDestroyed) continue;
				Component copy = (Component)SerializedFields.NewInstance(c.GetType());
				copy.Attach(g);
				g.components.Add(copy);
				if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuiet(b.enabled);
				map[c] = copy;
			}
			foreach (Transform t in src.transform.children)
			{
				if (t.isDestroyed) continue;
				GameObject child = CloneTree(t.gameObject, map);
				child.transform.parentTf = g.transform;
				g.transform.children.Add(child.transform);
			}
			return g;
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields.Of(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null value stays null in the copy, where Unity's serializer gives a null field of
			// a serializable class a new instance.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object to) ? to : o;
			Type t = v.GetType();
			// Past this depth the value is shared with the original rather than copied; Unity's
			// serializer never shares such values between copies.
			if (depth > 7) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (SerializedFields.ElementType(t) != null)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (SerializedFields.IsPlainClass(t) && !t.IsValueType)
			{
				object copy = SerializedFields.NewInstance(t);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}
}
