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
				case "type":
				case "tap":
				case "drag":
				{
					// A touch on the active object at PATH (names from a root object down), as NGUI's UICamera does it;
					// type PATH TEXT: the keyboard's text put into the UIInput at PATH;
					// drag PATH DX DY SECONDS: a touch on PATH moved by (DX, DY) screen units and held that long.
					string typed = null;
					float[] drag = null;
					if (parts[0] == "drag")
					{
						string[] w = arg.Split(' ');
						drag = Array.ConvertAll(w[^3..], x => float.Parse(x, CultureInfo.InvariantCulture));
						arg = string.Join(" ", w[..^3]);
					}
					if (parts[0] == "type")
					{
						int sp = arg.IndexOf(' ');
						typed = sp < 0 ? "" : arg.Substring(sp + 1);
						if (sp >= 0) arg = arg.Substring(0, sp);
					}
					string[] names = arg.Split('/');
					GameObject Walk(Transform t, int i)
					{
						if (t.name != names[i] || !t.gameObject.activeInHierarchy) return null;
						if (i == names.Length - 1) return t.gameObject;
						foreach (Transform c in t)
						{
							GameObject g = Walk(c, i + 1);
							if (g != null) return g;
						}
						return null;
					}
					GameObject hit = null;
					foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
						if (hit == null && t.parent == null) hit = Walk(t, 0);
					if (hit == null) Console.WriteLine("tap: no active object at " + arg);
					else if (typed != null)
					{
						UIInput input = hit.GetComponent<UIInput>();
						if (input != null) input.value = typed;
						else Console.WriteLine("type: no text field at " + arg);
					}
					else if (drag != null)
					{
						UICamera.Drag(hit, new Vector2(drag[0], drag[1]));
						Engine.RunFor(drag[2]);
						UICamera.Release(hit);
					}
					else if (!UICamera.Tap(hit)) Console.WriteLine("tap: " + arg + " does not take touches");
					break;
				}
				case "screen":
				{
					// Each active object under the UI roots, 2 spaces a level, with what its widgets show.
					void Print(Transform t, int depth)
					{
						string text = new string(' ', depth * 2) + t.name;
						UILabel label = t.GetComponent<UILabel>();
						if (label != null) text += " \"" + (label.text ?? "").Replace("\n", "\\n") + "\"";
						UISprite sprite = t.GetComponent<UISprite>();
						if (sprite != null) text += " [" + sprite.spriteName + "]" + (sprite.color.Equals(Color.white) ? "" : " " + sprite.color);
						UIToggle toggle = t.GetComponent<UIToggle>();
						if (toggle != null) text += toggle.value ? " (on)" : " (off)";
						UISlider slider = t.GetComponent<UISlider>();
						if (slider != null) text += " (" + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + ")";
						Console.WriteLine(text);
						foreach (Transform c in t)
							if (c.gameObject.activeSelf) Print(c, depth + 1);
					}
					foreach (UIRoot r in UIRoot.list.ToArray())
						if (r != null && r.gameObject.activeInHierarchy) Print(r.transform, 0);
					if (UIRoot.list.Count == 0) Console.WriteLine("screen: no UI root");
					continue;
				}
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("commands: tap PATH, type PATH TEXT, drag PATH DX DY SECONDS, wait SECONDS, key NAME, screen, quit");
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
