using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using System.IO;
using System.Text;
using UnityEditor;
#endif

namespace Fleece
{
	public static class EditorTools
	{
		public static void SaveJSON(TextAsset json, Object saveThis)
		{
#if UNITY_EDITOR
			WriteAsset(AssetDatabase.GetAssetPath(json), JsonUtility.ToJson(saveThis, true));
#endif
		}
		public static void LoadJSON(TextAsset json, Object loadThis)
		{
#if UNITY_EDITOR
			JsonUtility.FromJsonOverwrite(json.text, loadThis);
#endif
		}
		public static TextAsset NewJSON(Story story)
		{
#if UNITY_EDITOR
			return WriteAsset(AssetDatabase.GetAssetPath(story) + ".json", JsonUtility.ToJson(story, true));
#else
			return null;
#endif
		}

		public static string FixCSVString(string text)
		{
			// Quoting is needed only for a newline, a carriage return, a quote or a comma; for
			// example a"b becomes "a""b".
			if (text.Contains("\n") || text.Contains("\r") || text.Contains("\"") || text.Contains(","))
			{
				text = text.Replace("\"", "\"\"");
				text = text.Insert(0, "\"");
				text = text.Insert(text.Length, "\"");
			}
			return text;
		}
		public static string UnfixCSVString(string text)
		{
			// Length over 2 means the string "" stays as it is instead of becoming empty.
			if (text.Length > 2 && text[0] == '"' && text[text.Length - 1] == '"')
			{
				text = text.Substring(1, text.Length - 2);
				text = text.Replace("\"\"", "\"");
			}
			return text;
		}
		public static string[] SplitIgnoreQuotes(string text, char split)
		{
			List<string> items = new List<string>();
			// Commas inside quotes do not split. A trailing empty field after a final separator is
			// dropped, because splitIndex equals the length.
			bool beginQuote = true;
			int splitIndex = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '"') beginQuote = !beginQuote;
				else if (beginQuote) { if (text[i] == split) { items.Add(UnfixCSVString(text.Substring(splitIndex, i - splitIndex))); splitIndex = i + 1; } }
			}
			if (splitIndex < text.Length) items.Add(UnfixCSVString(text.Substring(splitIndex)));
			return items.ToArray();
		}

		public static void SaveCSV(TextAsset csv, Story story)
		{
#if UNITY_EDITOR
			WriteAsset(AssetDatabase.GetAssetPath(csv), ToCSV(story));
#endif
		}
		public static void LoadCSV(TextAsset csv, Story story)
		{
#if UNITY_EDITOR
			// The first row is the header. Each row holds id, title, folderId, text, then the
			// target id and text of each link.
			List<Passage> passages = new List<Passage>();
			string[] rows = SplitIgnoreQuotes(csv.text, '\n');
			for (int r = 1; r < rows.Length; r++)
			{
				string[] fields = SplitIgnoreQuotes(rows[r].TrimEnd('\r'), ',');
				if (fields.Length == 0) continue;
				Passage passage = new Passage();
				passage.id = int.Parse(fields[0]);
				passage.title = fields.Length > 1 ? fields[1] : "";
				passage.folderId = fields.Length > 2 ? int.Parse(fields[2]) : 0;
				passage.text = fields.Length > 3 ? fields[3] : "";
				for (int i = 4; i < fields.Length; i += 2)
				{
					Link link = new Link();
					link.passageId = int.Parse(fields[i]);
					link.text = i + 1 < fields.Length ? fields[i + 1] : "";
					passage.links.Add(link);
				}
				passages.Add(passage);
			}
			story.passages = passages;
			story.Join();
#endif
		}
		public static TextAsset NewCSV(Story story)
		{
#if UNITY_EDITOR
			return WriteAsset(AssetDatabase.GetAssetPath(story) + ".csv", ToCSV(story));
#else
			return null;
#endif
		}

#if UNITY_EDITOR
		private static string ToCSV(Story story)
		{
			StringBuilder csv = new StringBuilder("id,title,folderId,text,links");
			foreach (Passage passage in story.passages)
			{
				csv.Append('\n').Append(passage.id).Append(',').Append(FixCSVString(passage.title));
				csv.Append(',').Append(passage.folderId).Append(',').Append(FixCSVString(passage.text));
				foreach (Link link in passage.links)
				{
					csv.Append(',').Append(link.passageId).Append(',').Append(FixCSVString(link.text));
				}
			}
			return csv.ToString();
		}

		/// <summary>Writes the file behind an asset and imports it again.</summary>
		private static TextAsset WriteAsset(string path, string text)
		{
			File.WriteAllText(path, text);
			AssetDatabase.ImportAsset(path);
			return AssetDatabase.LoadAssetAtPath<TextAsset>(path);
		}
#endif
	}
}
