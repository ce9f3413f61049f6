/*
 * A serializable node of a story's folder tree that points to its parent by folderId instead of by
 * reference. Only ids, name, position, colour index and override flags are saved; child lists,
 * fullName and rect are rebuilt at run time by Rebuild, SetFullName and UpdateRect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Serialization;

namespace Fleece
{
	[System.Serializable]
	public class Folder
	{
		public string name = "";
		public bool imported = false;
		public bool overrideName = false;
		public bool overridePosition = false;
		public bool overrideColor = false;
		/// <summary>A unique identifier for this folder.</summary>
		public int id = 0;
		[FormerlySerializedAs("_folderId")]
		public int folderId;
		public Vector2 position;
		[System.NonSerialized]
		public Rect rect;
		[System.NonSerialized]
		public string fullName = "";
		public int colorIndex = 0;
		[System.NonSerialized]
		public List<Passage> passages = new List<Passage>();
		[System.NonSerialized]
		public List<Folder> folders = new List<Folder>();
		[System.NonSerialized]
		public List<string> alphaPassages = new List<string>();
		[System.NonSerialized]
		public List<int> alphaPassageIds = new List<int>();

		public Folder(string name, int id, int parentFolderId)
		{
			this.name = name;
			this.id = id;
			folderId = parentFolderId;
		}
		public Folder(string name, UnityEngine.Vector2 position, int id, Folder parentFolder, Story story)
		{
			this.name = name;
			this.position = position;
			this.id = id;
			folderId = parentFolder.id;
			SetFullName(story);
		}

		/// <summary>
		/// Copies only saved fields and marks the folder imported; the child lists stay empty until
		/// Rebuild.
		/// </summary>
		public Folder(Folder otherFolder)
		{
			imported = true;
			position = otherFolder.position;
			name = otherFolder.name;
			id = otherFolder.id;
			folderId = otherFolder.folderId;
			colorIndex = otherFolder.colorIndex;
		}

		public bool hasOverrides
		{
			get
			{
				// True only for an imported folder with at least one override flag set.
				return (imported && (overridePosition || overrideName || overrideColor) != false);
			}
		}

		public void SetFullName(Story story)
		{
			fullName = name;
			Folder myFolder = story.FindFolder(folderId);
			// A parent whose own folderId is negative ends the walk without adding its name: if C
			// sits in B, B in A, and A in R whose folderId is -1, fullName becomes A/B/C.
			while (myFolder != null && myFolder.folderId > -1)
			{
				fullName = myFolder.name + "/" + fullName;
				myFolder = story.FindFolder(myFolder.folderId);
			}
		}
		
		public void SetFolder(Story story, int parentFolderId)
		{
			folderId = parentFolderId;
			SetFullName(story);
			Rebuild(story);
			// Each child is set again under this folder, so its own children are renamed too.
			for (int i = 0; i < folders.Count; i++)
			{
				folders[i].SetFolder(story, id);
			}
		}

		public bool ContainsFolder(Story story, int otherFolderId)
		{
			// Each level rebuilds its children only when the list is null, so a non-null list is
			// used as it stands; the search goes depth first.
			if (this.folders == null) Rebuild(story);
			for (int i = 0; i < folders.Count; i++)
			{
				if (folders[i].id == otherFolderId || folders[i].ContainsFolder(story, otherFolderId)) return true;
			}
			return false;
		}

		public void UpdateRect(Vector2 size, float zoom, Vector2 pan)
		{
			// With position (10,20), zoom 2 and pan (5,5), the rect starts at (25,45), and its
			// size is size times zoom.
			rect.Set(	position.x*zoom + pan.x,
						position.y*zoom + pan.y,
						size.x * zoom, 
						size.y * zoom );
		}

		private Color tmpColor;
		public Color color
		{
			get
			{
				// The modulo wraps the index into the palette; with 4 colours, colorIndex 5 gives
				// colour 1.
				tmpColor = Story.settings.passageColors[colorIndex % Story.settings.passageColors.Length];
				// An imported folder with no override is drawn with its alpha scaled by the
				// opacity multiplier.
				if (imported && !overridePosition && !overrideName && !overrideColor)
				{
					tmpColor.a *= Story.settings.importedPassageOpacityMulti;
				}
				return tmpColor;
			}
		}

		public void Rebuild(Story story)
		{
			// New lists replace the old ones, so repeated calls do not duplicate entries; each
			// call scans every passage and folder in the story.
			passages = new List<Passage>();
			folders = new List<Folder>();
			for (int i = 0, count = story.passages.Count; i < count; i++)
			{
				if (story.passages[i].folderId == id)
				{
					passages.Add(story.passages[i]);
				}
			}
			for (int i = 0, count = story.folders.Count; i < count; i++)
			{
				if (story.folders[i].folderId == id)
				{
					folders.Add(story.folders[i]);
				}
			}
		}

		public Passage Find(int id)
		{
			for (int i = 0; i < passages.Count; i++)
			{
				if (passages[i].id == id)
					return passages[i];
			}
			return null;
		}

		public Passage Find(string passageName)
		{
			for (int i = 0; i < passages.Count; i++)
			{
				if (passages[i].title == passageName)
					return passages[i];
			}
			return null;
		}

		public Folder FindFolder(string folderName)
		{
			for (int i = 0; i < folders.Count; i++)
			{
				if (folders[i].name == folderName)
					return folders[i];
			}
			return null;
		}

		public void RebuildAlphabeticalList()
		{
			// OrderBy is stable, so both lists sort identically, and the '---' entry with id -1 at
			// index 0 keeps index i of one matching index i of the other.
			alphaPassages = passages.OrderBy(x => x.title).Select(o => o.title).ToList();
			alphaPassages.Insert(0, "---");
			alphaPassageIds = passages.OrderBy(x => x.title).Select(o => o.id).ToList();
			alphaPassageIds.Insert(0, -1);
		}

	}
}
