using System.Collections.Generic;
using UnityEngine;

namespace Fleece
{
	/// <summary>A story: its passages and the folders that sort them.</summary>
	[CreateAssetMenu(fileName = "Fleece Story", menuName = "Fleece/Story", order = 0)]
	public class Story : ScriptableObject, ISerializationCallbackReceiver
	{
		private static Settings _settings;
		/// <summary>The settings in force. When the program has set none, the plainest are made on first use.</summary>
		public static Settings settings
		{
			get
			{
				if (_settings == null)
				{
					_settings = Settings.CreatePlain();
				}
				return _settings;
			}
			set
			{
				_settings = value;
			}
		}

		public List<Passage> passages = new List<Passage>();
		public List<Folder> folders = new List<Folder>();

		public Passage Find(int id)
		{
			for (int i = 0; i < passages.Count; i++)
			{
				if (passages[i].id == id)
					return passages[i];
			}
			return null;
		}

		public Folder FindFolder(int id)
		{
			for (int i = 0; i < folders.Count; i++)
			{
				if (folders[i].id == id)
					return folders[i];
			}
			return null;
		}

		/// <summary>Joins each link to the passage it leads to and the one that holds it, and each folder to its contents and full name, as needed after a load.</summary>
		public void Join()
		{
			foreach (Passage passage in passages)
			{
				foreach (Link link in passage.links)
				{
					link.passage = Find(link.passageId);
					link.holder = passage;
				}
			}
			foreach (Folder folder in folders)
			{
				folder.Rebuild(this);
				folder.SetFullName(this);
			}
		}

		public void OnBeforeSerialize()
		{
		}

		/// <summary>The links and folders are not serialized, so a story the engine loads is joined here.</summary>
		public void OnAfterDeserialize()
		{
			Join();
		}
	}
}
