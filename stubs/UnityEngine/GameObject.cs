// Stand-in for Unity's GameObject: components, active state, tag, layer, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live;          // in the scene (not a Resources template)
		internal bool keepOnLoad;    // DontDestroyOnLoad
		bool selfActive = true;
		Transform tf;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Type.EmptyTypes) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			tf = new Transform();
			tf.Attach(this);
			components.Add(tf);
			if (!Engine.MakingTemplate) Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform => tf;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool activeSelf => selfActive;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tf; (object)t != null; t = t.parentTf)
					if (!t.gameObject.selfActive) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			Engine.Refresh(this);
		}
		internal void SetActiveQuiet(bool value) => selfActive = value;

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (live) Engine.Refresh(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.isDestroyed) return c;
			return null;
		}
		public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default(T);
		public Component[] GetComponents(Type type) => components.FindAll(c => type.IsInstanceOfType(c) && !c.isDestroyed).ToArray();
		public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

		public T GetComponentInChildren<T>() => tf.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => tf.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			ScriptMessages.Send(this, methodName, value, false);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			ScriptMessages.Send(this, methodName, value, true);

		// Finds an active object by name, or by path "a/b" from a root.
		public static GameObject Find(string name)
		{
			string first = name.TrimStart('/');
			bool path = first.Contains("/");
			foreach (GameObject g in Engine.LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (!path && g.name == first && (name == first || (object)g.tf.parentTf == null)) return g;
				if (path && (object)g.tf.parentTf == null)
				{
					int i = first.IndexOf('/');
					if (g.name != first.Substring(0, i)) continue;
					Transform t = g.tf.Find(first.Substring(i + 1));
					if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.LiveObjects())
				if (g.activeInHierarchy && g.tag == tag) found.Add(g);
			return found.ToArray();
		}
	}
}
