// Stand-in for Unity's Debug: log lines go to standard error (standard output is the player's screen).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception e)
		{
			Engine.Exceptions.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
