// Stand-in for Unity's Application: Android platform, save folder, Quit, level loads that take effect at the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; private set; } = "save";
		/// <summary>
		/// Always Android here.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = 30;
		public static bool isPlaying => true;

		static string pending;
		static AsyncOperation pendingOp;

		internal static void Reset(string dataDir)
		{
			persistentDataPath = dataDir;
			pending = null;
			pendingOp = null;
		}

		/// <summary>
		/// Unity ends the player. Here it only sends OnApplicationQuit and saves the prefs.
		/// </summary>
		public static void Quit()
		{
			if (Engine.QuitRequested) return;
			Engine.QuitRequested = true;
			foreach (GameObject g in Engine.LiveObjects())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b && b.awoken) ScriptMessages.Call(b, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}

		public static void LoadLevel(string name)
		{
			pending = name;
			pendingOp = null;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			pending = name;
			return pendingOp = new AsyncOperation();
		}

		// Called by the frame loop: unloads every root not kept by DontDestroyOnLoad, then tells the survivors.
		internal static bool LoadPending()
		{
			if (pending == null) return false;
			AsyncOperation op = pendingOp;
			pending = null;
			pendingOp = null;
			List<GameObject> roots = Engine.LiveObjects().FindAll(g => (object)g.transform.parentTf == null);
			foreach (GameObject g in roots)
				if (!g.keepOnLoad && !g.isDestroyed) Engine.DestroyNow(g);
			if (op != null) op.isDone = true;
			foreach (GameObject g in roots)
				if (!g.isDestroyed) g.BroadcastMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
			return true;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
}
