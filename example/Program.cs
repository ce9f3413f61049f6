// The example: plays the show's opening as the host. It builds the title and the stage, loads the
// story from the CSV file named on the command line, walks the player into the start trigger and
// runs frames, pressing Examine whenever a line has finished, until the typing game's info screen
// is up.
using System;
using System.IO;
using System.Linq;
using Fleece;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1 || !File.Exists(args[0]))
		{
			Console.WriteLine("usage: dotnet run --project example -- <story.csv>");
			return 2;
		}
		EngineLoop.Reset();
		DefaultParser parser = ScriptableObject.CreateInstance<DefaultParser>();
		parser.strings = new[] { new DefaultParser.StringData { name = "prize", data = "a goat" } };
		Story.settings = ScriptableObject.CreateInstance<Settings>();
		Story.settings.parser = parser;

		Show show = Show.Build();
		Story story = ScriptableObject.CreateInstance<Story>();
		EditorTools.LoadCSV(new TextAsset(File.ReadAllText(args[0])), story);
		show.cutscene.introductionDialogue = new Jumper { story = story, passageId = story.passages.First(p => p.title == "Intro").id };

		EngineLoop.Step();
		show.start.SendMessage("OnTriggerEnter", show.playerCollider);
		string shown = "";
		for (int frame = 0; frame < 60 * 120 && !show.typeScreen.activeSelf; frame++)
		{
			EngineLoop.Step();
			Input.ReleaseButton("Examine");
			if (show.dialogueBox.activeSelf && show.stm.text != shown)
			{
				shown = show.stm.text;
				Console.WriteLine(shown);
			}
			if (show.dialogue.readingDialogue && !show.stm.reading)
			{
				Input.PressButton("Examine");
			}
		}
		Console.WriteLine(show.typeScreen.activeSelf ? "[the typing game's info screen is up]" : "[the typing game's info screen never came up]");
		return show.typeScreen.activeSelf ? 0 : 1;
	}
}
