// Stand-in for Unity's NavMeshAgent: moves in a straight line toward its destination at its speed.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour, ITicked
	{
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		public float acceleration = 8f;
		public float radius = 0.5f;
		public float height = 2f;
		public bool autoRepath = true;
		public int avoidancePriority = 50;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		Vector3 target;
		bool stopped;

		public bool hasPath { get; private set; }
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

		public bool SetDestination(Vector3 point)
		{
			target = point;
			hasPath = true;
			return true;
		}
		// The agent stays on the navmesh, which here is the flat ground: only the ground part of offset applies.
		public void Move(Vector3 offset) => transform.position += new Vector3(offset.x, 0f, offset.z);
		public void Stop() => stopped = true;
		public void Resume() => stopped = false;
		public void ResetPath() => hasPath = false;

		void ITicked.Tick(float dt)
		{
			if (!hasPath || stopped) return;
			Vector3 pos = transform.position, d = target - pos;
			float step = speed * dt;
			if (new Vector3(d.x, 0f, d.z).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0f, d.z));
			if (d.magnitude <= step)
			{
				transform.position = target;
				hasPath = false;
			}
			else transform.position = pos + d.normalized * step;
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public bool carving;
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public enum ObstacleAvoidanceType
	{
		NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance
	}
}
