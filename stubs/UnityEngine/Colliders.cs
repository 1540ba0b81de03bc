// Stand-in for Unity's colliders (Box, Sphere, Capsule, CharacterController): a shape whose world bounds the trigger test uses.
namespace UnityEngine
{
	public class Collider : Component
	{
		bool on = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return on; }
			set { on = value; }
		}

		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			return Vector3.Min(Vector3.Max(p, b.min), b.max);
		}

		// World bounds of a local box.
		protected Bounds BoxBounds(Vector3 center, Vector3 half)
		{
			Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z)));
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds => BoxBounds(center, size * 0.5f);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		/// <summary>
		/// The capsule always lies along local Y; Unity's capsule has a direction field that picks
		/// the axis.
		/// </summary>
		public override Bounds bounds => BoxBounds(center, new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius));
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		public override Bounds bounds => BoxBounds(center, new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius));

		// Nothing blocks: the motion is applied as given.
		public void Move(Vector3 motion) => transform.position += motion;
		/// <summary>
		/// No gravity is added and the answer is always true, where Unity's SimpleMove applies
		/// gravity and returns whether the controller is grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
			return true;
		}
	}
}
