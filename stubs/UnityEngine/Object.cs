// Stand-in for Unity's Object: name, "destroyed means null", Instantiate/Destroy/DontDestroyOnLoad/FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objName = "";
		internal bool isDestroyed;

		public virtual string name
		{
			get { return objName; }
			set { objName = value; }
		}

		public HideFlags hideFlags { get; set; }

		// A field-by-field copy with its own identity (Instantiate of an asset).
		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			return o;
		}

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) => (object)o == null || o.isDestroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && isDestroyed;
		public override int GetHashCode() => id;
		public override string ToString() => $"{name} ({GetType().Name})";

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, null);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Engine.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) Engine.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsNull(g)) g.transform.root.gameObject.keepOnLoad = true;
		}

		// Active (and enabled) components of the type in the scene.
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindAll(typeof(T)).ToArray(), o => (T)(Object)o);
		public static Object FindObjectOfType(Type type) => FindAll(type).Find(o => true);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		static List<Component> FindAll(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject g in Engine.LiveObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c) && !c.isDestroyed && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			return found;
		}
	}
}
