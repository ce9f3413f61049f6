// The host's part for the tests: a fresh scene, button taps, contacts, and stories made in code.
using System.Linq;
using Fleece;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	public static void Reset()
	{
		EngineLoop.Reset();
		Fleece.Story.settings = null;
		Random.InitState(7);
	}

	public static T Add<T>(string tag = null, bool active = true) where T : Component, new()
	{
		T component = Show.Add<T>(typeof(T).Name, tag);
		component.gameObject.SetActive(active);
		return component;
	}

	public static void Tap(string button)
	{
		Input.PressButton(button);
		EngineLoop.Step();
		Input.ReleaseButton(button);
	}

	public static void Touch(Component target, Component other, string message = "OnTriggerEnter")
	{
		target.SendMessage(message, other);
	}

	/// <summary>Presses Examine whenever a line has been read, until the dialogue closes.</summary>
	public static void ReadAll(DefaultDialogueMachine dialogue)
	{
		for (int frame = 0; frame < 6000 && (dialogue.readingDialogue || dialogue.setBegin); frame++)
		{
			EngineLoop.Step();
			Input.ReleaseButton("Examine");
			if (dialogue.readingDialogue && !dialogue.stm.reading) Input.PressButton("Examine");
		}
	}

	public static Passage P(int id, string text, params (int to, string text)[] links)
	{
		return new Passage { id = id, title = "P" + id, text = text, links = links.Select(l => new Link { passageId = l.to, text = l.text }).ToList() };
	}

	public static Story Story(params Passage[] passages)
	{
		Story story = ScriptableObject.CreateInstance<Story>();
		story.passages.AddRange(passages);
		story.Join();
		return story;
	}

	public static Jumper Line(string text)
	{
		return new Jumper { story = Story(P(1, text)), passageId = 1 };
	}

	/// <summary>Settings whose parser holds bool open and locked, int gold and debt, and string who.</summary>
	public static DefaultParser Variables()
	{
		DefaultParser parser = ScriptableObject.CreateInstance<DefaultParser>();
		parser.bools = new[] { new DefaultParser.BoolData { name = "open" }, new DefaultParser.BoolData { name = "locked", data = true } };
		parser.ints = new[] { new DefaultParser.IntData { name = "gold", data = 5 }, new DefaultParser.IntData { name = "debt", data = 2 } };
		parser.strings = new[] { new DefaultParser.StringData { name = "who", data = "Kirsten" } };
		Fleece.Story.settings = ScriptableObject.CreateInstance<Settings>();
		Fleece.Story.settings.parser = parser;
		return parser;
	}

	/// <summary>The show's timer, running, as the title scene leaves it.</summary>
	public static TimerCountDown Timer()
	{
		TimerCountDown timer = Add<TimerCountDown>("Timer_Almighty");
		timer.gameObject.AddComponent<SuperTextMesh>();
		timer.cherubBaby = Add<Animator>();
		return timer;
	}
}
