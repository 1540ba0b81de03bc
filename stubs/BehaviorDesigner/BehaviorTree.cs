// Stand-in for BehaviorDesigner's BehaviorTree: runs its ExternalBehavior's root task each frame while enabled and
// started (OnStart, then OnUpdate; on Success or Failure OnEnd and start again, as a looping tree). The root is one
// task, or a selector of the asset's Selector tasks.
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class BehaviorTree : MonoBehaviour
	{
		ExternalBehavior external;
		Task root;
		bool running, taskStarted;
		readonly Dictionary<string, object> variables = new Dictionary<string, object>();

		public ExternalBehavior ExternalBehavior
		{
			get { return external; }
			set
			{
				if (external == value) return;
				DisableBehavior();
				external = value;
				root = null;
			}
		}

		/// <summary>
		/// Stores the value in a dictionary that no task here reads, unlike BehaviorDesigner, where
		/// the tree's shared variable of that name takes the value and its tasks see it.
		/// </summary>
		public void SetVariableValue(string name, object value) => variables[name] = value;

		public void OnBehaviorStarted() { }

		public void EnableBehavior()
		{
			if (root == null && external != null) root = MakeTask(external);
			running = root != null;
		}

		public void DisableBehavior()
		{
			if (running && taskStarted) root.OnEnd();
			running = taskStarted = false;
		}

		void Update()
		{
			if (!running) return;
			if (!taskStarted)
			{
				taskStarted = true;
				root.OnStart();
			}
			TaskStatus status = root.OnUpdate();
			if (status == TaskStatus.Success || status == TaskStatus.Failure)
			{
				taskStarted = false;
				root.OnEnd();
			}
		}

		static Task MakeTask(ExternalBehavior asset)
		{
			if (asset.Selector.Count == 0) return MakeTask(asset.RootTask, asset.TaskFields);
			Selector selector = new Selector();
			foreach (string line in asset.Selector)
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Task child = MakeTask(words[0], words[1..]);
				if (child == null) return null;
				selector.Children.Add(child);
			}
			return selector;
		}

		static Task MakeTask(string name, IEnumerable<string> fields)
		{
			Type type = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException) { continue; }
				foreach (Type t in types)
					if (typeof(Task).IsAssignableFrom(t) && (t.Name == name || t.FullName == name)) type = t;
			}
			if (type == null)
			{
				Debug.LogError("BehaviorTree: no task type " + name);
				return null;
			}
			Task task = (Task)Activator.CreateInstance(type);
			foreach (string line in fields)
			{
				int eq = line.IndexOf('=');
				FieldInfo f = eq > 0 ? type.GetField(line.Substring(0, eq).Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (f == null) continue;
				string text = line.Substring(eq + 1).Trim();
				f.SetValue(task, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, text) : Convert.ChangeType(text, f.FieldType));
			}
			return task;
		}

		// A selector node: runs its children in turn within a tick until one does not fail, and answers as it does.
		sealed class Selector : Task
		{
			public readonly List<Task> Children = new List<Task>();
			int current;

			public override void OnStart()
			{
				current = 0;
				Children[0].OnStart();
			}

			public override TaskStatus OnUpdate()
			{
				TaskStatus status;
				while ((status = Children[current].OnUpdate()) == TaskStatus.Failure && current + 1 < Children.Count)
				{
					Children[current].OnEnd();
					Children[++current].OnStart();
				}
				return status;
			}

			public override void OnEnd() => Children[current].OnEnd();
		}
	}
}
