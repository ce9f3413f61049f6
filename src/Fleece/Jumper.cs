namespace Fleece
{
	/// <summary>Points at one passage of a story, for a script to begin.</summary>
	[System.Serializable]
	public class Jumper
	{
		public Story story;
		public int passageId;

		public Passage passage
		{
			get
			{
				return story.Find(passageId);
			}
		}
	}
}
