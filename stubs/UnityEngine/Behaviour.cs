// Stand-in for Unity's Behaviour: a component that can be enabled/disabled (OnEnable/OnDisable follow).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started, enabledSent;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if ((object)gameObject != null && gameObject.live) Engine.Refresh(this);
			}
		}
		public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
		internal void SetEnabledQuiet(bool v) => on = v;
	}
}
