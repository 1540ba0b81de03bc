// Stand-in for NGUI's Localization: Get(key) looks the key up in <assets>/Resources/Localization.txt (CSV: a header
// "KEY,Language1,Language2..." then one row a key); with no file or no such key it gives the key back.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string lang;
	static Dictionary<string, string> table;
	static string loadedFrom;

	public static string language
	{
		get { return lang; }
		set
		{
			if (lang == value) return;
			lang = value;
			table = null;
		}
	}

	public static string Get(string key)
	{
		string file = Path.Combine(Engine.AssetsRoot, "Resources", "Localization.txt");
		if (table == null || loadedFrom != file) Load(file);
		string val;
		return key != null && table.TryGetValue(key, out val) ? val : key;
	}

	static void Load(string file)
	{
		table = new Dictionary<string, string>();
		loadedFrom = file;
		if (!File.Exists(file)) return;
		string[] lines = File.ReadAllText(file).Replace("\r\n", "\n").Split('\n');
		List<string> header = Split(lines[0]);
		int col = header.IndexOf(lang);
		if (col < 1) col = 1;
		for (int i = 1; i < lines.Length; i++)
		{
			List<string> row = Split(lines[i]);
			if (row.Count > col && row[0].Length > 0) table[row[0]] = row[col].Replace("\\n", "\n");
		}
	}

	// One CSV line: commas separate, double quotes enclose a field, "" inside quotes is a quote.
	static List<string> Split(string line)
	{
		List<string> fields = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c != '"') sb.Append(c);
				else if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { fields.Add(sb.ToString()); sb.Clear(); }
			else sb.Append(c);
		}
		fields.Add(sb.ToString());
		return fields;
	}
}
