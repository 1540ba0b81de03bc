// Stand-in for Unity's Transform: the hierarchy (parent/children, Find by path) and local/world position, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTf;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Transform parent
		{
			get { return parentTf; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentTf) return;
			Vector3 pos = position, scl = lossyScale;
			Quaternion rot = rotation;
			parentTf?.children.Remove(this);
			parentTf = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
			}
			if (gameObject.live) Engine.Refresh(gameObject);
		}
		static float Div(float a, float b) => b == 0f ? a : a / b;

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.parentTf != null) t = t.parentTf;
				return t;
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Iterates a copy of the child list taken at the start, so children added or removed
		/// during a foreach don't change the loop; Unity's enumerator reads the live children by
		/// index.
		/// </summary>
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; (object)t != null; t = t.parentTf)
				if ((object)t == p) return true;
			return false;
		}

		// Finds a descendant by path "a/b/c" (each step one child, by name).
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part && !c.isDestroyed) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}
		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; }
		}
		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}
		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return (object)parentTf == null ? localPos : parentTf.TransformPoint(localPos); }
			set { localPos = (object)parentTf == null ? value : parentTf.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)parentTf == null ? localRot : parentTf.rotation * localRot; }
			set { localRot = (object)parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale => (object)parentTf == null ? localScl : Vector3.Scale(parentTf.lossyScale, localScl);

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = localRot * Vector3.Scale(localScl, p) + localPos;
			return (object)parentTf == null ? w : parentTf.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = (object)parentTf == null ? p : parentTf.InverseTransformPoint(p);
			l = Quaternion.Inverse(localRot) * (l - localPos);
			return new Vector3(Div(l.x, localScl.x), Div(l.y, localScl.y), Div(l.z, localScl.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
		public void LookAt(Vector3 target, Vector3 up)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, up);
		}
		public void LookAt(Transform target) => LookAt(target.position);

		public void Translate(float x, float y, float z) => position += TransformDirection(new Vector3(x, y, z));
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);

		Component FindInChildren(Type type)
		{
			if (!gameObject.activeInHierarchy) return null;
			Component c = gameObject.GetComponent(type);
			if ((object)c != null) return c;
			foreach (Transform ch in children)
			{
				c = ch.FindInChildren(type);
				if ((object)c != null) return c;
			}
			return null;
		}
		public new T GetComponentInChildren<T>() => FindInChildren(typeof(T)) is T t ? t : default(T);
		public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		public new T GetComponentInParent<T>()
		{
			for (Transform t = this; (object)t != null; t = t.parentTf)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is T c) return c;
			return default(T);
		}
		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return;
			found.AddRange(gameObject.GetComponents<T>());
			foreach (Transform ch in children) ch.Collect(found, includeInactive);
		}
	}
}
