// Stand-in for BehaviorDesigner's Task, Action and TaskStatus: a task is started, updated each tick until it
// answers Success or Failure, then ended.
namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus { Inactive, Failure, Success, Running }

	public abstract class Task
	{
		public virtual void OnStart() { }
		public virtual TaskStatus OnUpdate() => TaskStatus.Success;
		public virtual void OnEnd() { }
	}

	public abstract class Action : Task
	{
	}
}
