/*
 * Tests the passcode game. A crying angel shows its four-digit code on Examine, and a keypad must
 * take that code three times. A wandering angel and chasing cherubs reset the code when they catch
 * the player. Components are wired by field and started with one loop step, and assertions follow
 * each contact, tap or timed run.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class PasscodeTests
{
	/// <summary>
	/// Angel controller with hidden UI and a number mesh, shared by both tests.
	/// </summary>
	static PasswordGameController Angel()
	{
		PasswordGameController angel = Host.Add<PasswordGameController>();
		angel.cryingAngelUI = Show.Hidden("Crying Angel UI");
		angel.uiBG = Show.Hidden("UI Background");
		angel.numberMesh = Host.Add<SuperTextMesh>();
		return angel;
	}

	[Fact]
	public void ThreeRightCodesPlayTheWinDialogueAndFinishTheGame()
	{
		Host.Reset();
		Show show = Show.Build();
		show.stage.SetActive(true);
		show.timer.SetActive(true);
		show.cutscene.hunterGameIntro = Host.Line("Demons next");
		// Starting velocity lets the test see that opening the keypad zeroes it.
		show.player.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
		BoxCollider examiner = Host.Add<BoxCollider>("Player_Examiner");
		PasscodeSetup setup = Host.Add<PasscodeSetup>();
		setup.player = show.player;
		setup.playerControls = show.player.GetComponent<FirstPersonAIO>();
		setup.spawnPoint = new GameObject("Spawn");
		// StartGame moves the player to this spawn point, x 7.
		setup.spawnPoint.transform.position = new Vector3(7, 0, 7);
		setup.postProAnim = show.fades;
		setup.gameInfoUI = show.cutscene.codeScreen;
		setup.passwordArea = show.cutscene.codeGameArea;
		setup.hardModeCherub = new GameObject("Cherub");
		PasswordGameController angel = Angel();
		OpenKeypad opener = Host.Add<OpenKeypad>();
		opener.LinesBG = Show.Hidden("Lines");
		opener.InputInterface = Show.Hidden("Keypad");
		opener.playerbody = show.player.GetComponent<Rigidbody>();
		opener.fpsController = setup.playerControls;
		opener.InputInterface.AddComponent<SuperTextMesh>();
		PinInterfaceController pin = opener.InputInterface.AddComponent<PinInterfaceController>();
		pin.dialogueController = show.dialogue;
		pin.cutsceneControl = show.cutscene;
		pin.leaveButton = new GameObject("Leave");
		pin.backgroundObject = opener.LinesBG;
		pin.calcInputObject = opener.InputInterface;
		pin.stopLight = Host.Add<Image>();
		// Three stop-light sprites. The third code leaves the last one showing.
		pin.lightSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		pin.passwordAngelChecker = angel;
		pin.winText = Host.Line("<code>You cracked it!");
		EngineLoop.Step();

		setup.StartGame();
		Assert.Equal(7f, show.player.transform.position.x);
		EngineLoop.Step();
		Assert.True(setup.passwordArea.activeSelf);
		Assert.False(setup.hardModeCherub.activeSelf);
		Assert.False(setup.gameInfoUI.activeSelf);
		Assert.True(show.timer.GetComponent<TimerCountDown>().countingDown);

		// The angel shows its code on Examine for 3 seconds.
		Assert.InRange(angel.currentPasscode, 1001, 9998);
		Input.PressButton("Examine");
		// The angel reacts only while Examine is held during a trigger stay.
		Host.Touch(angel, examiner, "OnTriggerStay");
		EngineLoop.Step();
		Input.ReleaseButton("Examine");
		Assert.True(angel.cryingAngelUI.activeSelf);
		Assert.Equal("<j>" + angel.currentPasscode, angel.numberMesh.text);
		EngineLoop.Run(3.1f);
		Assert.False(angel.cryingAngelUI.activeSelf);

		Host.Touch(opener, examiner);
		Host.Tap("Examine");
		Assert.True(opener.InputInterface.activeSelf);
		Assert.False(setup.playerControls.enabled);
		Assert.Equal(0f, opener.playerbody.velocity.x);
		EngineLoop.Step();
		SuperTextMesh display = pin.GetComponent<SuperTextMesh>();
		pin.EnterNumber("4");
		pin.EnterNumber("2");
		// Digits fill the display from the right and are padded with zeros. A wrong code clears it
		// to 0000 and counts nothing.
		Assert.Equal("0042", display.text);
		pin.CheckNumber();
		Assert.Equal("0000", display.text);
		Assert.Equal(0, pin.codesGotten);

		pin.CoverSolar();
		EngineLoop.Run(0.5f);
		// Covering the solar cell fades the display over time, and uncovering it restores full
		// alpha at once.
		Assert.True(display.color.a < 255);
		pin.UncoverSolar();
		Assert.Equal(255, display.color.a);

		for (int i = 1; i <= 3; i++)
		{
			// The angel's current code is read again on each round.
			foreach (char digit in angel.currentPasscode.ToString()) pin.EnterNumber(digit.ToString());
			pin.CheckNumber();
			Assert.Equal(i, pin.codesGotten);
		}
		Assert.Same(pin.lightSprites[2], pin.stopLight.sprite);
		Assert.False(pin.leaveButton.activeSelf);
		// Two steps bring up the win line and stop the timer.
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.Equal("You cracked it!", show.stm.text);
		Assert.False(show.timer.GetComponent<TimerCountDown>().countingDown);
		// Reading the dialogue through finishes the game, closes the keypad and moves on to the
		// next intro.
		Host.ReadAll(show.dialogue);
		EngineLoop.Run(0.1f);
		Assert.True(show.cutscene.codeGameDone);
		Assert.False(opener.InputInterface.activeSelf);
		Assert.Equal("Demons next", show.stm.text);

		// Closing the keypad re-enables the controls and locks the cursor.
		opener.CloseKeypad();
		Assert.True(setup.playerControls.enabled);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		// Restarting in hard mode shows the cherub.
		show.options.hardMode = true;
		setup.StartGame();
		Assert.True(setup.hardModeCherub.activeSelf);
	}

	[Fact]
	public void AngelWandersAndCherubsChaseThenReset()
	{
		Host.Reset();
		// Three destinations at x 0, 10 and 20, all at z 20.
		for (int i = 0; i < 3; i++)
		{
			BoxCollider spot = Host.Add<BoxCollider>("Game_Password_Destination");
			spot.transform.position = new Vector3(10 * i, 0, 20);
		}
		PasswordAngelNav nav = Host.Add<NavMeshAgent>().gameObject.AddComponent<PasswordAngelNav>();
		BoxCollider player = Host.Add<BoxCollider>("Player");
		player.transform.position = new Vector3(0, 0, 10);
		CherubimScript cherub = Host.Add<NavMeshAgent>().gameObject.AddComponent<CherubimScript>();
		cherub.playerToFollow = player.gameObject;
		cherub.playerSpawnPoint = new GameObject("Spawn").transform;
		cherub.spotToReturnTo = new GameObject("Nest").transform;
		cherub.spotToReturnTo.position = new Vector3(-5, 0, 0);
		cherub.passwordController = Angel();
		cherub.spookBaby = Show.Hidden("Spook Baby");
		cherub.spookBG = Show.Hidden("Spook Background");
		CherubActivator chase = Host.Add<CherubActivator>(), calm = Host.Add<CherubActivator>();
		chase.activate = true;
		chase.cherubs = calm.cherubs = new[] { cherub };
		EngineLoop.Step();

		GameObject first = nav.currentDestination;
		EngineLoop.Run(1f);
		// One second of walking puts the angel about 3.5 from its start.
		Assert.InRange(Vector3.Distance(nav.transform.position, Vector3.zero), 3.4f, 3.7f);
		Host.Touch(nav, first.GetComponent<BoxCollider>());
		Assert.NotSame(first, nav.currentDestination);
		// With a single destination the angel stays on it instead of re-rolling forever.
		nav.destinations = new[] { first };
		nav.currentDestination = first;
		// The 2 s timeout turns a re-roll loop that never ends into a failure instead of a hang.
		Assert.True(Task.Run(() => Host.Touch(nav, first.GetComponent<BoxCollider>())).Wait(2000));

		Host.Touch(chase, player);
		EngineLoop.Run(1f);
		// In one second the chasing cherub closes from 10 to about 6.5.
		Assert.InRange(Vector3.Distance(cherub.transform.position, player.transform.position), 6.3f, 6.6f);
		int code = cherub.passwordController.currentPasscode;
		// Catching the player shows the spook, rolls a new code and moves the player to the spawn.
		Host.Touch(cherub, player);
		Assert.True(cherub.spookBaby.activeSelf);
		Assert.NotEqual(code, cherub.passwordController.currentPasscode);
		Assert.Equal(0f, player.transform.position.z);
		EngineLoop.Run(3.1f);
		Assert.False(cherub.spookBG.activeSelf);

		// The second activator, left with activate false, stops the chase and returns the cherub
		// to its nest at x −5, where it stays.
		Host.Touch(calm, player);
		EngineLoop.Step();
		Assert.False(cherub.followPlayer);
		Assert.Equal(-5f, cherub.transform.position.x);
		EngineLoop.Run(1f);
		Assert.Equal(-5f, cherub.transform.position.x);
	}
}
