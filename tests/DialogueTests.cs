/*
 * Drives the dialogue scripts through the shared Show scene and through small single-purpose
 * setups, checking what each line's tags do, how Examine presses pace the text and what happens
 * when a dialogue ends. Each test first calls Host.Reset so nothing carries over, then builds its
 * objects. It then advances time with EngineLoop.Step or Run and taps buttons through Host. Most
 * dialogues come from Host.Line, a one-passage story whose text is read one newline-separated line
 * at a time. The last test runs the console program on the example CSV and checks the lines it
 * prints.
 */
using System;
using System.IO;
using System.Linq;
using Fleece;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DialogueTests
{
	[Fact]
	public void StageDialogueFiresItsTagsAndHidesTheBoxAtTheEnd()
	{
		Host.Reset();
		Show show = Show.Build();
		show.stage.SetActive(true);
		show.textBox.kirstenBox = new Sprite();
		show.dialogue.kirstenSpeaker.transform.position = new Vector3(2, 0, 0);
		// Tags at the start of a line are not shown as text: kirsten picks her speaker, voice
		// clips and box sprite, k:excited fires that trigger on her animator, and SFXCheer plays
		// one of the audience cheer clips, as the assertions below check.
		show.dialogue.jumper = Host.Line("<kirsten><k:excited><SFXCheer>Hello there\n<LightsOff>Lights out\n<contestant>Bye");
		show.dialogue.setBegin = true;
		EngineLoop.Step();
		EngineLoop.Step();

		Assert.True(show.dialogueBox.activeSelf);
		Assert.Equal("Hello there", show.stm.text);
		Assert.Equal(new[] { "excited" }, show.kirsten.triggers);
		Assert.Same(show.dialogue.kirstenSpeaker, show.stm.audioSource);
		Assert.Same(show.dialogue.kirstenNoises, show.stm.audioClips);
		Assert.Equal(4.7f, show.dialogue.speechBubble.transform.position.y, 3);
		Assert.Same(show.textBox.kirstenBox, show.dialogueBox.GetComponent<UnityEngine.UI.Image>().sprite);
		Assert.Contains(show.audience.audienceSpeaker.clip, show.audience.cheerClips);
		Assert.True(show.audience.audienceSpeaker.isPlaying);

		// The first press finishes the line, the next one continues.
		Host.Tap("Examine");
		Assert.False(show.stm.reading);
		Assert.Equal("Hello there", show.stm.text);
		Host.Tap("Examine");
		Assert.Equal("Lights out", show.stm.text);
		// The stage audio is started here so the LightsOff effects on it can be observed: by one
		// second every stage light is off, by five seconds its pitch is below 1, and by ten
		// seconds it has stopped.
		show.dialogue.stageAudio.Play();
		EngineLoop.Run(1f);
		Assert.All(show.dialogue.stageLights, light => Assert.False(light.enabled));
		EngineLoop.Run(4f);
		Assert.True(show.dialogue.stageAudio.pitch < 1f);
		EngineLoop.Run(5f);
		Assert.False(show.dialogue.stageAudio.isPlaying);

		// Two presses finish Lights out and move on to Bye, whose contestant tag switches the
		// voice to the contestant speaker.
		Host.Tap("Examine");
		Host.Tap("Examine");
		Assert.Same(show.dialogue.contestantSpeaker, show.stm.audioSource);
		// Past the last line, one press finishes Bye and the next ends the dialogue, which hides
		// the box and clears the text.
		Host.Tap("Examine");
		Host.Tap("Examine");
		Assert.False(show.dialogue.readingDialogue);
		Assert.False(show.dialogueBox.activeSelf);
		Assert.Equal("", show.stm.text);
	}

	[Fact]
	public void EscapeDialoguePausesTheTimerAndOpensTheFinale()
	{
		Host.Reset();
		TimerCountDown timer = Host.Timer();
		// The player carries the Player tag, and touching an activator with its collider is what
		// starts that activator's dialogue.
		FirstPersonAIO player = Host.Add<FirstPersonAIO>("Player");
		BoxCollider playerBody = player.gameObject.AddComponent<BoxCollider>();
		EscapeDialogueMachine machine = Host.Add<EscapeDialogueMachine>("Escape_Dialogue");
		machine.dialogueBox = new GameObject("Box");
		machine.textBoxSwitcher = Host.Add<UnityEngine.UI.Image>().gameObject.AddComponent<SwitchTextboxMaterial>();
		machine.textBoxSwitcher.hunterBox = new Sprite();
		machine.stm = Host.Add<SuperTextMesh>();
		machine.cameraAnimation = Host.Add<PostProcessingAnimations>(null, false);
		machine.finalGameScreen = Show.Hidden("Final Screen");
		machine.timerScript = timer;
		machine.optionScript = Host.Add<GlobalOptions>();
		machine.playerControls = player;
		machine.prizeRoomMusic = Host.Add<AudioSource>();
		machine.prizeRoomMusic.Play();
		machine.hunterNoises = new[] { new AudioClip() };
		ColliderTextActivator free = Host.Add<ColliderTextActivator>(), finale = Host.Add<ColliderTextActivator>();
		free.dialogue = Host.Line("<hunter>Take the door");
		finale.dialogue = Host.Line("<pause>Wait here\n<finale>Good luck");
		timer.activateTimer = true;
		EngineLoop.Step();

		Host.Touch(free, playerBody);
		EngineLoop.Step();
		// Unity's overloaded equality makes a destroyed component compare equal to null, so this
		// checks that the activator removed itself after use.
		Assert.True(free == null);
		Assert.False(player.playerCanMove);
		Assert.Equal("Take the door", machine.stm.text);
		Assert.Same(machine.hunterNoises, machine.stm.audioClips);
		Assert.Same(machine.textBoxSwitcher.hunterBox, machine.textBoxSwitcher.uiTextBox.sprite);
		// One press finishes the single line and the next closes the dialogue, which gives
		// movement back.
		Host.Tap("Examine");
		Host.Tap("Examine");
		Assert.True(player.playerCanMove);

		// The finale activator's pause tag stops the countdown while its lines are read.
		Host.Touch(finale, playerBody);
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.False(timer.countingDown);
		Host.Tap("Examine");
		Host.Tap("Examine");
		Assert.Equal("Good luck", machine.stm.text);
		Host.Tap("Examine");
		Host.Tap("Examine");
		// Once the finale dialogue closes, the timer runs again with the box hidden and the player
		// still frozen. About 5.1 seconds later the final screen is up, the prize room music and
		// the timer have stopped, and the controller is disabled.
		EngineLoop.Step();
		Assert.True(timer.countingDown);
		Assert.False(machine.dialogueBox.activeSelf);
		Assert.False(player.playerCanMove);
		EngineLoop.Run(5.1f);
		Assert.True(machine.finalGameScreen.activeSelf);
		Assert.False(machine.prizeRoomMusic.isPlaying);
		Assert.False(player.enabled);
		Assert.False(timer.countingDown);
	}

	[Fact]
	public void DeathTalkSpeaksWhenLookedAtThenReloads()
	{
		Host.Reset();
		Camera camera = Host.Add<Camera>();
		FirstPersonAIO player = Host.Add<FirstPersonAIO>("Player");
		BoxCollider angelBody = Host.Add<BoxCollider>("Death_Angel");
		// The camera sits at the origin with default rotation, so it faces the angel placed ten
		// units along +z.
		angelBody.transform.position = new Vector3(0, 0, 10);
		DeathTalkScript death = angelBody.gameObject.AddComponent<DeathTalkScript>();
		Animator angel = angelBody.gameObject.AddComponent<Animator>();
		death.mainCamera = camera;
		death.player = player.gameObject;
		death.dialogueMesh = Host.Add<SuperTextMesh>();
		death.deathDialogue = Host.Line("You ran out of time.\nTry again.");
		EngineLoop.Step();

		// The first line appears on the first frame and camera look is switched off. By 4.5
		// seconds the second line shows; by 8.5 seconds the angel's awake trigger has fired with
		// the scene unchanged; by 12 seconds SampleScene is loaded.
		Assert.Equal("You ran out of time.", death.dialogueMesh.text);
		Assert.False(player.enableCameraMovement);
		EngineLoop.Run(4.5f);
		Assert.Equal("Try again.", death.dialogueMesh.text);
		EngineLoop.Run(4f);
		Assert.Equal(new[] { "awake" }, angel.triggers);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		EngineLoop.Run(3.5f);
		Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DialogueTestStepsOnExamine()
	{
		Host.Reset();
		DialogueTest stepper = Host.Add<DialogueTest>();
		stepper.stm = Host.Add<SuperTextMesh>();
		// Filled as the engine fills a story asset, with no call to Join: its links still lead on.
		Story saved = ScriptableObject.CreateInstance<Story>();
		saved.passages.AddRange(new[] { Host.P(1, "First\nSecond", (2, "")), Host.P(2, "Third") });
		Story story = ScriptableObject.CreateInstance<Story>();
		JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(saved), story);
		// Passage 1's two lines are read in turn, then the press at its end follows the link id to
		// passage 2.
		stepper.jumper = new Jumper { story = story, passageId = 1 };
		EngineLoop.Step();
		Assert.Equal("First", stepper.stm.text);
		Host.Tap("Examine");
		Assert.Equal("Second", stepper.stm.text);
		Host.Tap("Examine");
		Assert.Equal("Third", stepper.stm.text);
	}

	[Fact]
	public void ShowPlaysEachDialogueThenOpensTheNextGame()
	{
		Host.Reset();
		Show show = Show.Build();
		show.stage.SetActive(true);
		show.timer.SetActive(true);
		// Both dialogues are set before beginGame: the introduction plays first, and the hunter
		// intro only after the code game is marked finished.
		show.cutscene.introductionDialogue = Host.Line("Welcome");
		show.cutscene.hunterGameIntro = Host.Line("<hunter>Next, the demons");
		show.cutscene.beginGame = true;
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.Equal("Welcome", show.stm.text);
		// ReadAll presses Examine after each line is fully read, until the dialogue closes. The
		// typing info screen is still hidden 4.5 seconds later and shown by 5.1 seconds, with the
		// player's controls off and the cursor visible.
		Host.ReadAll(show.dialogue);
		EngineLoop.Run(4.5f);
		Assert.False(show.typeScreen.activeSelf);
		EngineLoop.Run(0.6f);
		Assert.True(show.typeScreen.activeSelf);
		Assert.False(show.cutscene.playerControls.enabled);
		Assert.True(Cursor.visible);

		// Finishing the code game hides its area, locks the cursor again and plays the hunter
		// intro. The demon screen appears 5.1 seconds after that dialogue is read.
		show.cutscene.codeGameArea.SetActive(true);
		show.cutscene.finishCodeGame = true;
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.True(show.cutscene.codeGameDone);
		Assert.False(show.cutscene.codeGameArea.activeSelf);
		Assert.Equal("Next, the demons", show.stm.text);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Host.ReadAll(show.dialogue);
		EngineLoop.Run(5.1f);
		Assert.True(show.cutscene.demonScreen.activeSelf);
	}

	[Fact]
	public void ExamplePlaysTheOpeningToTheTypingScreen()
	{
		// The CSV is found by walking four folders up from the test binary's directory into
		// example.
		string csv = Path.Combine(AppContext.BaseDirectory, "../../../../example/show.csv");
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured and restored in finally, so a failing run does not leave
		// later code writing into this buffer.
		Console.SetOut(output);
		try
		{
			Assert.Equal(0, Program.Main(new[] { csv }));
		}
		finally
		{
			Console.SetOut(console);
		}
		// Empty entries are dropped so a trailing newline leaves no blank last line; the last line
		// printed is the note that the typing info screen is up.
		string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal("Welcome, welcome, to the show!", lines[0]);
		Assert.Contains("No, make that millions!", lines);
		Assert.Equal("[the typing game's info screen is up]", lines.Last());
	}
}
