// Stand-in for Unity's Input: a key pressed by the start program ("key NAME") is down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool compensateSensors { get; set; }

		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static string[] GetJoystickNames() => new string[0];

		// Pressed between frames: down during the next frame only.
		internal static void Press(KeyCode key) => pressed.Add(key);
		internal static void EndFrame() => pressed.Clear();
		internal static void Reset() => pressed.Clear();
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }
}
