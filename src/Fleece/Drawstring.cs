using System.Collections.Generic;
using UnityEngine;

namespace Fleece
{

	/// <summary>A special use of Fleece that Begins, Continues, and Makes Choices to continue, along with handling parsing `set` and `get` commands, along with other commands that come from the provided Parser</summary>
	public class Drawstring
	{
		internal string text = string.Empty;
		internal string leftover = string.Empty;
		internal int lineEnd = -1;
		private Passage _passage;
		public Passage passage
		{
			get
			{
				return _passage;
			}
		}
		private Passage chosenPassage;
		

		private int _timesContinued = -1;
		private List<int> availableLinks = new List<int>();
		private List<string> availableLinksText = new List<string>();

		/// <summary>Begins the provided passage</summary>
		public virtual string Begin(Passage startPassage)
		{
			// The passage is marked visited before the null check, so MarkVisited also receives
			// null passages.
			Story.settings.visited.MarkVisited(startPassage);
			if (startPassage == null)
			{
				Debug.Log("Drawstring's provided passage is null!");
				return "[[ERROR]]";
			}
			_passage = startPassage;
			// Restarting at 0 means the first Continue after Begin counts as 1.
			_timesContinued = 0;

			if (passage.text.Length > 0)
			{
				leftover = passage.text;
				return Continue(true);
			}
			if (passage.links.Count > 0)
			{
				// Only the links before the last are tested for "True"; the last link is the
				// fallback and is taken whatever its text says.
				for (int i = 0; i < passage.links.Count-1; i++)
				{
					if (passage.links[i].parsedText == "True")
						return Begin(passage.links[i].passage);
				}
				return Begin(passage.links[passage.links.Count - 1].passage);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>Continues with the addition of incrementing `drawstring.timesContinued`</summary>
		public string Continue()
		{
			_timesContinued += 1;
			return Continue(true);
		}

		/// <summary>Makes a choice from the retrieved array of `drawstring.GetChoices()`. This allows for proper command execution since some choices might not include the first choice in the list due to command evaluation</summary>
		public string MakeChoice(int choice)
		{
			if (availableLinks.Count > 0)
			{
				// The index refers to the filtered list from GetChoices, not to passage.links, so
				// links that were hidden are skipped.
				if (choice > -1 && choice < availableLinks.Count)
				{
					chosenPassage = passage.links[availableLinks[choice]].passage;
					availableLinks.Clear();
					availableLinksText.Clear();

					if (chosenPassage != null)
					{
						return Begin(chosenPassage);
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					Debug.Log("Choice trying to be made is out of range! " + availableLinks.Count + " choices exist, and choice index " + choice + " was attempted.");
					return "[[ERROR]]";
				}
			}
			else
			{
				// Without a prior GetChoices, the index goes straight into passage.links with no
				// range check.
				return Begin(passage.links[choice].passage);
			}


			
		}

		internal virtual string Continue(bool execute)
		{
			// Parse is expected to fill text and take it from leftover; an empty result moves on
			// to the first link.
			Story.settings.parser.Parse(this, execute, passage);
			if (text.Length > 0)
			{
				return text;
			}
			else if (passage.links.Count > 0)
			{
				return Begin(passage.links[0].passage);
			}

			return string.Empty;
		}
		

		/// <summary>Retrieves an array of strings that represent the choices that the user can proceed with (if they are valid, a choice's requirements may not have been filled)</summary>
		public string[] GetChoices()
		{
			// Choices appear only once all of the passage text has been used up.
			if (!passageStillHasText && passage.links.Count > 0)
			{
				FindAvailableLinks();

				return availableLinksText.ToArray();
			}
			return new string[0];
		}

		/// <summary>Getter for an internal `timesContinued`</summary>
		public int timesContinued { get { return _timesContinued; } }

		/// <summary>Begins the provided passage of the current story, Continues that passage a `timesContinued` - 1 amount of times, then Continues that passage one more time</summary>
		public string Restore(Passage oldPassage, int oldTimesContinued)
		{
			Begin(oldPassage);
			// Replays run with execute false, so commands are not applied again; with
			// oldTimesContinued 3, the loop runs twice and one more Continue follows. Each replay
			// counts as a Continue, so a later save records the restored progress.
			for (int i = 0; i < oldTimesContinued - 1; i++)
			{
				_timesContinued += 1;
				Continue(false);
			}

			_timesContinued += 1;
			return Continue(false);
		}

		public delegate bool RunCommandAction(string command, string[] args, Parser parser, Passage passage);
		public event RunCommandAction RunCommandEvent;
		internal bool RunCommand(string command, string[] args, Parser parser, Passage passage)
		{
			// Only the last subscriber's return value is used when several handlers are attached.
			if (RunCommandEvent != null) return RunCommandEvent(command, args, parser, passage);
			return false;
		}

		private bool passageStillHasText
		{
			get
			{
				return (leftover.Length > 0);
			}
		}

		private void FindAvailableLinks()
		{
			availableLinks.Clear();
			availableLinksText.Clear();
			for (int i = 0; i < passage.links.Count; i++)
			{
				// Links whose parsed text is empty are treated as unavailable and hidden.
				if (passage.links[i].parsedText.Length > 0)
				{
					availableLinks.Add(i);
					availableLinksText.Add(passage.links[i].parsedText);
				}
			}
		}
	}
}
