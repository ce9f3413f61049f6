using System.Collections.Generic;

namespace Fleece
{
	/// <summary>One passage of a story: its text is read line by line, then its links lead on.</summary>
	[System.Serializable]
	public class Passage
	{
		/// <summary>A unique identifier for this passage.</summary>
		public int id;
		public string title = "";
		public string text = "";
		public int folderId;
		public List<Link> links = new List<Link>();
	}

	/// <summary>A link from one passage to another. Its text may hold commands, such as `{if $gold > 3}`.</summary>
	[System.Serializable]
	public class Link
	{
		public string text = "";
		/// <summary>The id of the passage this link leads to.</summary>
		public int passageId;
		/// <summary>The passage this link leads to, joined by Story.Join.</summary>
		[System.NonSerialized]
		public Passage passage;
		/// <summary>The passage that holds this link, joined by Story.Join.</summary>
		[System.NonSerialized]
		internal Passage holder;

		/// <summary>The text with its commands replaced, not executing, within the passage that holds it.</summary>
		public string parsedText
		{
			get
			{
				return Story.settings.parser.ReplaceCommands(text, false, holder, null);
			}
		}
	}
}
