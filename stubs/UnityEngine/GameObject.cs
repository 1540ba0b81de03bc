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
		public bool isStatic { get; set; }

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
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			Engine.Refresh(this);
		}
		internal void SetActiveQuiet(bool value) => selfActive = value;

		public bool CompareTag(string t) => tag == t;

		public Component AddComponent(Type type)
		{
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
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.isDestroyed) return c;
			return null;
		}
		public Component[] GetComponents(Type type) => components.FindAll(c => type.IsInstanceOfType(c) && !c.isDestroyed).ToArray();
		public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

		public Component GetComponentInChildren(Type type) => tf.GetComponentInChildren(type);
		public T GetComponentInChildren<T>() => tf.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => tf.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => tf.GetComponentInParent<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Messenger.Send(this, methodName, value, false);
		public void SendMessage(string methodName, SendMessageOptions options) => Messenger.Send(this, methodName, null, false);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = tf; (object)t != null; t = t.parentTf) Messenger.Send(t.gameObject, methodName, value, false);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Messenger.Send(this, methodName, value, true);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Messenger.Send(this, methodName, null, true);

		// Finds an active object by name, or by path "a/b" from a root.
		public static GameObject Find(string name)
		{
			bool path = name.Contains("/");
			string first = name.TrimStart('/');
			foreach (GameObject g in Engine.LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (!path && g.name == name) return g;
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
		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.LiveObjects())
				if (g.activeInHierarchy && g.tag == tag) found.Add(g);
			return found.ToArray();
		}
	}
}
