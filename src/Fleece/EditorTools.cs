using System.Collections.Generic;
using UnityEngine;

namespace Fleece
{
	public static class EditorTools
	{
		public static void SaveJSON(TextAsset json, Object saveThis)
		{
		}
		public static void LoadJSON(TextAsset json, Object loadThis)
		{
		}
		public static TextAsset NewJSON(Story story)
		{
			return null;
		}

		public static string FixCSVString(string o)
		{
			// Quoting is needed only for a newline, a carriage return, a quote or a comma; for
			// example a"b becomes "a""b".
			if (o.Contains("\n") || o.Contains("\r") || o.Contains("\"") || o.Contains(","))
			{
				o = o.Replace("\"", "\"\"");
				o = o.Insert(0, "\"");
				o = o.Insert(o.Length, "\"");
			}
			return o;
		}
		public static string UnfixCSVString(string o)
		{
			// Length over 2 means the string "" stays as it is instead of becoming empty.
			if (o.Length > 2 && o[0] == '"' && o[o.Length - 1] == '"')
			{
				o = o.Substring(1, o.Length - 2);
				o = o.Replace("\"\"", "\"");
			}
			return o;
		}
		public static string[] SplitIgnoreQuotes(string o, char split)
		{
			List<string> items = new List<string>();
			// Commas inside quotes do not split. A trailing empty field after a final separator is
			// dropped, because splitIndex equals the length.
			bool beginQuote = true;
			int splitIndex = 0;
			for (int i = 0; i < o.Length; i++)
			{
				if (o[i] == '"') beginQuote = !beginQuote;
				else if (beginQuote) { if (o[i] == split) { items.Add(UnfixCSVString(o.Substring(splitIndex, i - splitIndex))); splitIndex = i + 1; } }
			}
			if (splitIndex < o.Length) items.Add(UnfixCSVString(o.Substring(splitIndex)));
			return items.ToArray();
		}

		public static void SaveCSV(TextAsset csv, Story story) { }
		public static void LoadCSV(TextAsset csv, Story story) { }
		public static TextAsset NewCSV(Story story)
		{
			return null;
		}
	}
}
