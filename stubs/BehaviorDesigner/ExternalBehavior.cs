// Stand-in for BehaviorDesigner's ExternalBehavior: a tree asset. Here it names one root task type (e.g. "AIHero")
// and that task's field values as "field=value" lines (enums by name or number).
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class ExternalBehavior : ScriptableObject
	{
		public string RootTask = "";
		public List<string> TaskFields = new List<string>();
		/// <summary>When set, the root is a selector of these tasks, each "Type field=value ...", tried in order.</summary>
		public List<string> Selector = new List<string>();
	}
}
