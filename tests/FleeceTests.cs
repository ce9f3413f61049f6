/*
 * Exercises the Fleece story library directly: Drawstring reading passages line by line, its
 * command language over the parser's variables, folder naming and lookup, and CSV and JSON export
 * and import through EditorTools. Stories come from Host.Story, which calls Join on them.
 * Host.Variables installs settings whose parser starts with open false, locked true, gold 5, debt
 * 2 and who Kirsten. Host.Reset clears those settings between tests.
 */
using System.IO;
using Fleece;
using UnityEditor;
using UnityEngine;
using Xunit;

public class FleeceTests
{
	[Fact]
	public void StoryReadsLineByLineFollowsLinksAndBranches()
	{
		Host.Reset();
		DefaultParser parser = Host.Variables();
		// Passage 1 has a blank line and a line holding only a command, and neither is returned as
		// a line; the add makes gold 6 before Line two is read.
		Story story = Host.Story(
			Host.P(1, "Line one\n\n{add $gold 1}\nLine two", (2, "Go on"), (4, "Other")),
			Host.P(2, "", (3, "{if $gold > 5}"), (4, "anyway")),
			Host.P(3, "Rich: {get $gold}"),
			Host.P(4, "Poor"),
			Host.P(5, "Hi {name}"));
		Drawstring drawstring = new Drawstring();

		Assert.Equal("Line one", drawstring.Begin(story.Find(1)));
		Assert.Empty(drawstring.GetChoices());
		Assert.Equal("Line two", drawstring.Continue());
		Assert.Equal(new[] { "Go on", "Other" }, drawstring.GetChoices());
		// The end of the passage takes the first link; the empty passage takes the link whose text is True.
		Assert.Equal("Rich: 6", drawstring.Continue());
		// Passage 2 is passed through at once: its first link's text, {if $gold > 5}, reads True
		// with gold at 6, so it goes on to passage 3. All three ids are recorded as visited, and
		// reading past passage 3, which has no links, gives an empty string.
		Assert.Equal(new[] { 1, 2, 3 }, Story.settings.visited.passageIds);
		Assert.Equal("", drawstring.Continue());

		drawstring.Begin(story.Find(1));
		drawstring.Continue();
		drawstring.GetChoices();
		// Choice indexes start at 0: with the choices Go on and Other, index 2 is out of range and
		// gives [[ERROR]], while index 1 follows Other to Poor.
		Assert.Equal("[[ERROR]]", drawstring.MakeChoice(2));
		Assert.Equal("Poor", drawstring.MakeChoice(1));

		// A restore replays the lines without running their commands again.
		int gold = parser.GetIntData("gold").data;
		Assert.Equal("Line two", drawstring.Restore(story.Find(1), 1));
		Assert.Equal(1, drawstring.timesContinued);
		Assert.Equal(gold, parser.GetIntData("gold").data);

		// The handler returns true only for name, filling commandInsertString with the passage
		// title, so {name} in passage 5 reads as P5.
		drawstring.RunCommandEvent += (command, args, p, passage) =>
		{
			p.commandInsertString = command == "name" ? passage.title : "";
			return command == "name";
		};
		Assert.Equal("Hi P5", drawstring.Begin(story.Find(5)));
		Assert.Equal("[[ERROR]]", drawstring.Begin(null));
	}

	[Fact]
	public void CommandsSetGetAndTestVariables()
	{
		Host.Reset();
		DefaultParser parser = Host.Variables();
		Story story = Host.Story(Host.P(1, string.Join("\n",
			"{set $open to !$locked}{if $open} {if !$open}",
			"{set $gold to !$debt}{get $gold} {get !$gold}",
			"{if $who == Kirsten} {if $gold >= $debt} {if $gold != -2} {if $gold < 0}",
			"{add $gold 10}{add $gold !$debt}{get $gold} {test} {linkCount}",
			"{set $who to Moon}{set $open to true}{get $who} {get $open}",
			"{coin} {linkcoin}"), (1, "again")));
		Drawstring drawstring = new Drawstring();

		// A bool copied from a negated variable is negated.
		Assert.Equal("False True", drawstring.Begin(story.Find(1)));
		// Worked through: locked is true, so open becomes false, giving False True. Gold is set
		// from !$debt to -2, and !$gold reads 2. Then who equals Kirsten, -2 >= 2 is false, -2 !=
		// -2 is false and -2 < 0 is true.
		Assert.Equal("-2 2", drawstring.Continue());
		Assert.Equal("True False False True", drawstring.Continue());
		// Adding 10 makes gold 8 and adding !$debt takes 2 off, giving 6. test inserts It worked!
		// while logging It works!, and linkCount is 1 for the single link.
		Assert.Equal("6 It worked! 1", drawstring.Continue());
		Assert.Equal("It works!", Debug.messages[^1]);
		Assert.Equal("Moon True", drawstring.Continue());
		// coin is random, so only its form is checked; linkcoin with this one link is expected to
		// give True.
		string[] coins = drawstring.Continue().Split(' ');
		Assert.Contains(coins[0], new[] { "True", "False" });
		Assert.Equal("True", coins[1]);

		// Without play, set and add leave the story as it is.
		Application.isPlaying = false;
		Story still = Host.Story(Host.P(1, "{set $gold to 1}{add $gold 1}{get $gold}"));
		// The new story's set and add are skipped while not playing, so gold still reads 6 and who
		// is still Moon from the first story.
		Assert.Equal("6", new Drawstring().Begin(still.Find(1)));
		Assert.Equal("Moon", parser.GetStringData("who").data);
	}

	[Fact]
	public void CommandErrorsGoToTheLog()
	{
		Host.Reset();
		Host.Variables();
		// Each command is malformed in a different way, but the letters around them are still
		// read. Every failing command inserts nothing, except the if with an unknown operator,
		// which inserts False. One message per command is logged, in order.
		Story story = Host.Story(Host.P(1, "a{add $nope 1}b{add $gold x}c{add gold 1}d{get $nope}e{set $gold < 3}f{if $gold ~ 3}g{coin x}h{set $open to maybe}i{if gold}"));

		Assert.Equal("abcdefFalseghi", new Drawstring().Begin(story.Find(1)));
		Assert.Equal(new[] { "[ARG0 IS NOT A KNOWN VARIABLE]", "[ARG1 IS NOT AN INTEGER]", "[ARG0 IS NOT A VARIABLE]",
			"[VARIABLE NAMED 'nope' NOT FOUND]", "[INVALID OPERATOR]", "[INVALID OPERATOR]", "[INVALID AMOUNT OF ARGUMENTS]",
			"[VARIABLE 1 'maybe' IS NOT A BOOLEAN]", "[ARG0 IS NOT A VARIABLE]" }, Debug.messages);
	}

	[Fact]
	public void FoldersNameFindAndSortTheirContents()
	{
		Host.Reset();
		Story story = Host.Story(
			new Passage { id = 1, title = "Zeta", folderId = 2 },
			new Passage { id = 2, title = "Alpha", folderId = 2 });
		// Folders chain by parent id, and a parent of -1 marks the root. The root's name is left
		// out of full names, so One reads as Chapters/One.
		Folder root = new Folder("Root", 0, -1), chapters = new Folder("Chapters", 1, 0), one = new Folder("One", 2, 1) { colorIndex = 5 };
		story.folders.AddRange(new[] { root, chapters, one });
		story.Join();

		Assert.Equal("Chapters/One", one.fullName);
		Assert.Equal("Alpha", one.Find(2).title);
		Assert.Equal(1, one.Find("Zeta").id);
		Assert.Null(one.Find(3));
		Assert.Same(chapters, root.FindFolder("Chapters"));
		Assert.Same(one, story.FindFolder(2));
		Assert.True(root.ContainsFolder(story, 2));
		Assert.False(one.ContainsFolder(story, 0));

		// The alphabetical list starts with a --- entry of id -1, followed by the titles sorted by
		// name, with the id list kept in the same order.
		one.RebuildAlphabeticalList();
		Assert.Equal(new[] { "---", "Alpha", "Zeta" }, one.alphaPassages);
		Assert.Equal(new[] { -1, 2, 1 }, one.alphaPassageIds);

		// Moving One under the root shortens its full name to One, and rebuilding the root lists
		// One among its folders.
		one.SetFolder(story, 0);
		Assert.Equal("One", one.fullName);
		root.Rebuild(story);
		Assert.Contains(one, root.folders);

		// One's color is expected to come from passageColors[1]. A copy made with the
		// Folder(Folder) constructor carries half that alpha, and setting overrideColor marks a
		// copy as having overrides.
		Assert.Equal(Story.settings.passageColors[1], one.color);
		Folder imported = new Folder(one);
		Assert.Equal(Story.settings.passageColors[1].a * 0.5f, imported.color.a);
		Assert.True(new Folder(one) { overrideColor = true }.hasOverrides);
	}

	[Fact]
	public void StoriesRoundTripThroughCsvAndJsonFiles()
	{
		Host.Reset();
		// A unique temp folder keeps runs apart; the CSV is written next to the story asset, at
		// its path with .csv added.
		string folder = Path.Combine(Path.GetTempPath(), "fleece-files-" + System.Guid.NewGuid());
		Story story = Host.Story(
			Host.P(1, "Hello, \"friend\"\nSecond line", (2, "Go, \"on\""), (3, "")),
			Host.P(2, "Line one,\r\nand two"),
			Host.P(3, ""));
		AssetDatabase.CreateAsset(story, Path.Combine(folder, "Story.asset"));

		TextAsset csv = EditorTools.NewCSV(story);
		Assert.Equal(Path.Combine(folder, "Story.asset.csv"), AssetDatabase.GetAssetPath(csv));
		// The header row comes first, and a field holding quotes or commas is wrapped in quotes
		// with its inner quotes doubled.
		Assert.StartsWith("id,title,folderId,text,links\n1,P1,0,\"Hello, \"\"friend\"\"", csv.text);
		Story loaded = ScriptableObject.CreateInstance<Story>();
		EditorTools.LoadCSV(csv, loaded);
		Drawstring drawstring = new Drawstring();
		Assert.Equal("Hello, \"friend\"", drawstring.Begin(loaded.Find(1)));
		Assert.Equal(new[] { "Go, \"on\"" }, new[] { loaded.Find(1).links[0].text });
		// The empty-text link to passage 3 survives the round trip, so passage 1 still has two
		// links.
		Assert.Equal(2, loaded.Find(1).links.Count);
		drawstring.Continue();
		// The first Continue finishes passage 1 and the next follows its link, so passage 2's
		// first line comes back as Line one, without the carriage return before its newline.
		Assert.Equal("Line one,", drawstring.Continue());

		story.Find(2).title = "Renamed";
		// Saving into the existing CSV asset and loading it again picks up the changed title.
		EditorTools.SaveCSV(csv, story);
		EditorTools.LoadCSV(csv, loaded);
		Assert.Equal("Renamed", loaded.Find(2).title);

		story.folders.Add(new Folder("Root", 0, -1));
		TextAsset json = EditorTools.NewJSON(story);
		Story fromJson = ScriptableObject.CreateInstance<Story>();
		EditorTools.LoadJSON(json, fromJson);
		// JSON keeps the carriage return in the text. Loading sets each link's passage to its
		// target passage and brings back the folder.
		Assert.Equal("Line one,\r\nand two", fromJson.Find(2).text);
		Assert.Same(fromJson.Find(2), fromJson.Find(1).links[0].passage);
		Assert.Equal("Root", fromJson.FindFolder(0).fullName);
		story.Find(3).text = "Saved";
		EditorTools.SaveJSON(json, story);
		EditorTools.LoadJSON(json, fromJson);
		Assert.Equal("Saved", fromJson.Find(3).text);
	}

	[Fact]
	public void CsvHelpersQuoteOnlyWhatNeedsIt()
	{
		// Fields are quoted only when they hold a comma, a quote or a newline. SplitIgnoreQuotes
		// keeps commas inside quotes, removes the quotes, keeps the empty middle field and yields
		// no field after the trailing comma.
		Assert.Equal("plain", EditorTools.FixCSVString("plain"));
		Assert.Equal("\"a,b\"", EditorTools.FixCSVString("a,b"));
		Assert.Equal("\"say \"\"hi\"\"\"", EditorTools.FixCSVString("say \"hi\""));
		Assert.Equal("\"x\ny\"", EditorTools.FixCSVString("x\ny"));
		Assert.Equal("say \"hi\"", EditorTools.UnfixCSVString("\"say \"\"hi\"\"\""));
		Assert.Equal("\"\"", EditorTools.UnfixCSVString("\"\""));
		Assert.Equal(new[] { "1", "a,b", "", "c" }, EditorTools.SplitIgnoreQuotes("1,\"a,b\",,c,", ','));
	}
}
