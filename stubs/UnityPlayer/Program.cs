// Stand-in for the Unity player: loads the first scene (one object with the game's Logo2Control), runs frames,
// and reads typed commands from standard input in place of a touch screen and a keyboard.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Program
{
	// Frames run after each command so its results settle.
	const int IdleFrames = 5;

	static int Main(string[] args)
	{
		string data = "save";
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") data = args[i + 1];
		string root = FindRepo(Directory.GetCurrentDirectory()) ?? FindRepo(AppContext.BaseDirectory);
		if (root == null)
		{
			Console.Error.WriteLine("Assets folder not found (run from the repository).");
			return 1;
		}
		Engine.Init(Path.Combine(root, "Assets"), Path.GetFullPath(data));

		GameObject first = new GameObject("Logo");
		Type logo = Assembly.Load("Game").GetType("Logo2Control");
		if (logo != null) first.AddComponent(logo);
		else Console.WriteLine("Logo2Control is not in the build: the first scene is empty.");
		Engine.RunFrames(IdleFrames);

		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] parts = line.Trim().Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "":
					continue;
				case "wait":
					if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.RunFor(seconds);
					else Console.WriteLine("usage: wait SECONDS");
					break;
				case "key":
					if (Enum.TryParse(arg, true, out KeyCode key)) Engine.PressKey(key);
					else Console.WriteLine("unknown key: " + arg);
					break;
				case "tap":
					// Placeholder: "ngui" fills in the touch (OnPress/OnClick on the object at PATH).
					Console.WriteLine("tap: not yet");
					break;
				case "screen":
					// Placeholder: "ngui" fills in the text screen (active objects under the UI root).
					Console.WriteLine("screen: not yet");
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("commands: tap PATH, wait SECONDS, key NAME, screen, quit");
					continue;
			}
			Engine.RunFrames(IdleFrames);
		}
		Application.Quit();
		return 0;
	}

	// The repository: the first folder upward holding Game.csproj and Assets.
	static string FindRepo(string dir)
	{
		for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "Game.csproj")) && Directory.Exists(Path.Combine(d.FullName, "Assets")))
				return d.FullName;
		return null;
	}
}
