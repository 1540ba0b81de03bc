// Stand-in for the Unity player loop: tests and the start program call Init once, then RunFrame/RunFor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		public const float FrameTime = 1f / 30f;

		public static string AssetsRoot { get; private set; } = "Assets";
		public static bool QuitRequested { get; internal set; }
		// Exceptions thrown by game code during messages (logged and swallowed, as Unity does).
		public static readonly List<Exception> Exceptions = new List<Exception>();

		// Forgets every object (they then compare equal to null) and timer, then points the stand-in at the assets and the save folder.
		public static void Init(string assetsRoot, string dataDir)
		{
			AssetsRoot = assetsRoot;
			foreach (GameObject g in liveObjects)
			{
				g.isDestroyed = true;
				foreach (Component c in g.components) c.isDestroyed = true;
			}
			liveObjects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			posted.Clear();
			Exceptions.Clear();
			Resources.ClearCache();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Application.Reset(dataDir);
			PlayerPrefs.Load();
			QuitRequested = false;
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !QuitRequested; i++) RunFrame();
		}

		// Runs frames for that much game time at the normal rate (frames, so a paused game still runs them).
		public static void RunFor(float seconds) => RunFrames(Mathf.CeilToInt(seconds / FrameTime - 0.001f));

		public static void RunFrame()
		{
			Time.Advance();
			RunPosted();
			// Objects made by a Start this frame get their Start too, before a requested level load.
			while (RunStarts()) { }
			if (Application.LoadPending()) while (RunStarts()) { }
			Physics.Step();
			ForEachBehaviour(b => b.started && b.isActiveAndEnabled, b => ScriptMessages.Call(b, "Update", null, false));
			TickBuiltins();
			RunInvokes();
			RunCoroutines(false);
			ForEachBehaviour(b => b.started && b.isActiveAndEnabled, b => ScriptMessages.Call(b, "LateUpdate", null, false));
			RunCoroutines(true);
			RunDestroyQueue();
			Input.EndFrame();
		}

		public static void PressKey(KeyCode key) => Input.Press(key);

		static readonly List<Action> posted = new List<Action>();

		// Runs an action at the start of the next frame (messages from the Java side).
		internal static void Post(Action action) => posted.Add(action);

		static void RunPosted()
		{
			Action[] now = posted.ToArray();
			posted.Clear();
			foreach (Action a in now)
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		// Starts what is due; true if any started.
		static bool RunStarts()
		{
			bool any = false;
			ForEachBehaviour(b => b.awoken && !b.started && b.isActiveAndEnabled, b =>
			{
				any = true;
				b.started = true;
				if (ScriptMessages.Call(b, "Start", null, false) is System.Collections.IEnumerator e) StartCoroutine(b, e, "Start");
			});
			return any;
		}

		static void ForEachBehaviour(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
		{
			foreach (GameObject g in LiveObjects())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b && !b.isDestroyed && !g.isDestroyed && when(b)) act(b);
		}

		static void TickBuiltins()
		{
			foreach (GameObject g in LiveObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is ITicked t && (!(c is Behaviour b) || b.enabled)) t.Tick(Time.deltaTime);
		}
	}

	// Built-in components that move on their own each frame (NavMeshAgent, Animation).
	interface ITicked
	{
		void Tick(float dt);
	}
}
