using System.Collections.Generic;
using UnityEngine;

namespace Fleece
{
	/// <summary>The settings in force for every story: the parser, the visited record and the passage colours.</summary>
	[CreateAssetMenu(fileName = "Fleece Settings", menuName = "Fleece/Settings", order = 2)]
	public class Settings : ScriptableObject
	{
		public Parser parser;
		public Visited visited = new Visited();
		public Color[] passageColors = { new Color(0.8f, 0.8f, 0.8f), new Color(0.9f, 0.6f, 0.6f), new Color(0.6f, 0.9f, 0.6f), new Color(0.6f, 0.7f, 0.9f) };
		public float importedPassageOpacityMulti = 0.5f;

		/// <summary>The plainest settings: a DefaultParser with no variables.</summary>
		internal static Settings CreatePlain()
		{
			Settings plain = CreateInstance<Settings>();
			plain.parser = CreateInstance<DefaultParser>();
			return plain;
		}
	}

	/// <summary>The ids of the passages begun so far.</summary>
	[System.Serializable]
	public class Visited
	{
		public List<int> passageIds = new List<int>();

		public void MarkVisited(Passage passage)
		{
			if (passage == null)
			{
				return;
			}
			if (!passageIds.Contains(passage.id))
			{
				passageIds.Add(passage.id);
			}
		}
	}
}
