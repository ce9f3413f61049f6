/*
 * Plays through game flow in the shared Show scene: the walk into the start area, the typing race
 * against an enemy typist in easy and hard mode, and the time coins and key clicks. TypingRace
 * builds the typing game's objects, wires them to the show's cutscene, starts the game and waits
 * out the countdown. Type feeds exact words one frame apart. Both race tests start from
 * TypingRace.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	[Fact]
	public void WalkingIntoTheStartFadesMovesThePlayerAndBeginsTheShow()
	{
		Host.Reset();
		Show show = Show.Build();
		show.start.hardMode = true;
		show.cutscene.introductionDialogue = Host.Line("Welcome");
		show.fades.volume.profile.TryGetSettings(out ChromaticAberration chroma);
		show.fades.volume.profile.TryGetSettings(out RetroPostProcessEffect retro);
		show.cutscene.playerStageSpawn.transform.position = new Vector3(0, 0, 40);
		EngineLoop.Step();

		// Touching start fades out: by 3.1 seconds the aberration is 1, the retro color depth is 0
		// and the stage is hidden. By 6.1 seconds the player is at the stage spawn, the stage and
		// timer are shown, and the start's hard mode has reached the options. By 9.2 seconds the
		// effects are back at 0.1, and by 11.3 the title is gone and the introduction is being
		// read.
		Host.Touch(show.start, show.playerCollider);
		EngineLoop.Run(3.1f);
		Assert.Equal(1f, chroma.intensity.value);
		Assert.Equal(0f, retro.ColorDepth.value);
		Assert.False(show.stage.activeSelf);
		EngineLoop.Run(3f);
		Assert.Equal(40f, show.player.transform.position.z);
		Assert.True(show.stage.activeSelf);
		Assert.True(show.options.hardMode);
		Assert.True(show.timer.activeSelf);
		EngineLoop.Run(3.1f);
		Assert.Equal(0.1f, chroma.intensity.value, 4);
		Assert.Equal(0.1f, retro.ColorDepth.value, 4);
		EngineLoop.Run(2.1f);
		Assert.False(show.title.activeSelf);
		Assert.Equal("Welcome", show.stm.text);
		Assert.True(show.dialogue.readingDialogue);
	}

	static (TyperSetup setup, TyperEnemyScript words, WordChecker checker, EnemyWordChecker enemy, Show show) TypingRace(bool hard)
	{
		Host.Reset();
		Show show = Show.Build();
		show.stage.SetActive(true);
		show.timer.SetActive(true);
		show.options.hardMode = hard;
		show.cutscene.plantGameIntro = Host.Line("<plant>Now the brambles");
		GameObject world = show.cutscene.typerArea;
		TyperSetup setup = Host.Add<TyperSetup>();
		setup.typingWorldObject = world;
		setup.typingUIObject = show.cutscene.typerAreaUI;
		setup.gameInfoUI = show.typeScreen;
		setup.player = show.player;
		setup.playerCamera = show.cutscene.mainPlayerCamera;
		StartTypingGame starter = world.AddComponent<StartTypingGame>();
		starter.countdownAnimation = new GameObject("Countdown");
		starter.playerInputField = world.AddComponent<InputField>();
		starter.playerInputField.interactable = false;
		TyperEnemyScript words = starter.gameObject.AddComponent<TyperEnemyScript>();
		words.stm = world.AddComponent<SuperTextMesh>();
		// Both word lists use \r\n endings and end in a newline, so the words read from them can
		// be checked for stray characters.
		words.enemyWords = new TextAsset("cat\r\ndog\r\nemu\r\n");
		words.inputField = starter.playerInputField;
		EnemyWordChecker enemy = starter.enemyWordScript = Host.Add<EnemyWordChecker>();
		// The checker and the enemy start disabled. After StartGame the countdown shows, and once
		// it is gone after 2.6 seconds the input field is interactable.
		enemy.enabled = false;
		enemy.displayWord = Host.Add<SuperTextMesh>();
		enemy.inputField = enemy.gameObject.AddComponent<InputField>();
		enemy.enemyBoxAnimation = enemy.gameObject.AddComponent<Animator>();
		enemy.vacuumTubes = new GameObject("Tubes").AddComponent<SuperTextMesh>();
		enemy.LevelOne = new TextAsset("ab\r\n");
		WordChecker checker = starter.wordCheckScript = setup.typeGameController = world.AddComponent<WordChecker>();
		checker.enabled = false;
		checker.wordGiver = words;
		checker.enemyTypist = enemy;
		checker.wordCountDisplay = Host.Add<SuperTextMesh>();
		checker.cutsceneControl = show.cutscene;
		checker.easyWordsToWin = 3;
		checker.hardWordsToWin = 5;
		EngineLoop.Step();
		setup.StartGame();
		EngineLoop.Step();
		Assert.True(starter.countdownAnimation.activeSelf);
		EngineLoop.Run(2.6f);
		Assert.False(starter.countdownAnimation.activeSelf);
		Assert.True(starter.playerInputField.interactable);
		return (setup, words, checker, enemy, show);
	}

	static void Type(TyperEnemyScript words, int count)
	{
		// Each pass types the current word exactly and steps a frame, so that word is handled
		// before the next one is read.
		for (int i = 0; i < count; i++)
		{
			words.CheckWord(words.word);
			EngineLoop.Step();
		}
	}

	[Fact]
	public void TypingRaceCountsWordsAndFinishesAtItsNumber()
	{
		var (setup, words, checker, enemy, show) = TypingRace(false);
		Assert.True(show.timer.GetComponent<TimerCountDown>().countingDown);
		Assert.False(show.cutscene.mainPlayerCamera.enabled);
		Assert.Contains(words.word, new[] { "cat", "dog", "emu" });
		Assert.Equal(words.word, words.stm.text);
		// Word lists with Windows line endings and a final newline give clean words.
		Assert.Equal("ab", enemy.currentWord);

		// Wrong or partial words don't count.
		words.CheckWord("xyz");
		words.CheckWord(words.word.Substring(1));
		EngineLoop.Step();
		Assert.Equal(0, checker.wordsTyped);
		// The word in upper case still counts, so the comparison ignores case, and the count
		// display shows 1.
		words.CheckWord(words.word.ToUpper());
		EngineLoop.Step();
		Assert.Equal(1, checker.wordsTyped);
		Assert.Equal("1", checker.wordCountDisplay.text);

		// The enemy typist gets to three first: the race starts again.
		for (int i = 0; i < 3000 && checker.wordsTyped > 0; i++) EngineLoop.Step();
		Assert.Equal(0, checker.wordsTyped);
		Assert.Equal(0, enemy.wordsSpelt);
		Assert.Equal("0", enemy.vacuumTubes.text);

		// Three words is easyWordsToWin: both sides stop at once, and 0.1 seconds later the typing
		// game is marked done, its area is hidden and the plant intro plays.
		Type(words, 3);
		Assert.False(checker.enabled);
		Assert.False(enemy.enabled);
		EngineLoop.Run(0.1f);
		Assert.True(show.cutscene.typingGameDone);
		Assert.False(show.cutscene.typerArea.activeSelf);
		Assert.Equal("Now the brambles", show.stm.text);
	}

	[Fact]
	public void HardTypingRaceNeedsItsOwnNumber()
	{
		var (setup, words, checker, enemy, show) = TypingRace(true);
		// The enemy is disabled so it cannot win and restart the race. Four words leave the
		// checker running, and the fifth, hardWordsToWin, ends the race.
		enemy.enabled = false;
		Type(words, 4);
		Assert.True(checker.enabled);
		Type(words, 1);
		EngineLoop.Run(0.1f);
		Assert.True(show.cutscene.typingGameDone);
	}

	[Fact]
	public void TypingCoinsAddTimeOrVanishAndKeysClick()
	{
		Host.Reset();
		TimerCountDown timer = Host.Timer();
		AudioSource coinSound = Host.Add<AudioSource>("CoinSound");
		CollectTypingTimeCoin picked = Host.Add<CollectTypingTimeCoin>(), missed = Host.Add<CollectTypingTimeCoin>();
		KeyNoise keys = Host.Add<AudioSource>().gameObject.AddComponent<KeyNoise>();
		EngineLoop.Step();

		// Collecting a coin raises the running timer to the expected 1260, plays the source tagged
		// CoinSound and destroys the coin. A coin left alone is gone by 4.6 seconds.
		picked.CollectCoin();
		EngineLoop.Step();
		Assert.Equal(1260f, timer.timerFloat);
		Assert.True(coinSound.isPlaying);
		Assert.True(picked == null);
		EngineLoop.Run(4.6f);
		Assert.True(missed == null);

		Assert.False(keys.keyAudio.isPlaying);
		// A key press plays the click at a pitch between 0.5 and 2.
		Input.PressKey(KeyCode.A);
		EngineLoop.Step();
		Assert.True(keys.keyAudio.isPlaying);
		Assert.InRange(keys.keyAudio.pitch, 0.5f, 2f);
	}
}
