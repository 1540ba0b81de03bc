// Stand-in for BehaviorDesigner's BehaviorTree: runs its ExternalBehavior's root task each frame while enabled and
// started (OnStart, then OnUpdate; on Success or Failure OnEnd and start again, as a looping tree).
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
			Type type = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException) { continue; }
				foreach (Type t in types)
					if (typeof(Task).IsAssignableFrom(t) && (t.Name == asset.RootTask || t.FullName == asset.RootTask)) type = t;
			}
			if (type == null)
			{
				Debug.LogError("BehaviorTree: no task type " + asset.RootTask);
				return null;
			}
			Task task = (Task)Activator.CreateInstance(type);
			foreach (string line in asset.TaskFields)
			{
				int eq = line.IndexOf('=');
				FieldInfo f = eq > 0 ? type.GetField(line.Substring(0, eq).Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (f == null) continue;
				string text = line.Substring(eq + 1).Trim();
				f.SetValue(task, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, text) : Convert.ChangeType(text, f.FieldType));
			}
			return task;
		}
	}
}
