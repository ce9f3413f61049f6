/*
 * Covers the overworld timer and coins, the escape room's prize shelves, wheel and teleport, and
 * the saved high-score table. Score files are written with BinaryFormatter into a fresh temp
 * folder, so each run reads only what it wrote.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShowTests
{
	[Fact]
	public void TimerCountsPausesTakesCoinsAndEndsInTheDeathScene()
	{
		Host.Reset();
		TimerCountDown timer = Host.Timer();
		AudioSource coinSound = Host.Add<AudioSource>("CoinSound");
		OverworldCoinScript coin = Host.Add<OverworldCoinScript>();
		BoxCollider player = Host.Add<BoxCollider>("Player"), rock = Host.Add<BoxCollider>();
		EngineLoop.Step();

		timer.activateTimer = true;
		EngineLoop.Run(2.05f);
		Assert.Equal(1197, timer.timer);
		// The text mesh shows the whole seconds left.
		Assert.Equal("1197", timer.GetComponent<SuperTextMesh>().text);
		// Deactivating freezes the count and sends the cherub animator "active" and then
		// "inactive".
		timer.deactiveTimer = true;
		EngineLoop.Run(1f);
		Assert.Equal(1197, timer.timer);
		Assert.Equal(new[] { "active", "inactive" }, timer.cherubBaby.triggers);

		// Only the Player collider collects the coin. Then it adds 60 s, plays the sound and is
		// destroyed.
		Host.Touch(coin, rock);
		Assert.False(coinSound.isPlaying);
		float before = timer.timerFloat;
		Host.Touch(coin, player);
		EngineLoop.Step();
		Assert.Equal(before + 60, timer.timerFloat);
		Assert.True(coinSound.isPlaying);
		Assert.True(coin == null);

		// Sets the time left to exactly 1.5 s. The scene switch lands between 0.1 and 0.7 s later.
		timer.AddTime(1.5f - timer.timerFloat);
		timer.activateTimer = true;
		EngineLoop.Run(0.1f);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		EngineLoop.Run(0.6f);
		Assert.Equal("DeathScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void EscapeShowsPrizesSpinsTheWheelAndTeleports()
	{
		Host.Reset();
		GlobalOptions options = Host.Add<GlobalOptions>("Game_Options");
		GameObject[] Hidden(int count) => Enumerable.Range(0, count).Select(i => Show.Hidden("Prize " + i)).ToArray();
		// Eight prizes for each mode. Easy shows 6 of them and hard shows 3.
		GameObject[] easyPrizes = Hidden(8), hardPrizes = Hidden(8);
		Host.Add<ActivateXObjectsScript>().objectList = easyPrizes.ToArray();
		ItemsCollected items = Host.Add<ItemsCollected>();
		// Only dog and van are collected, so only the puppy and van shelf items appear.
		items.dog = items.van = true;
		ActivatePrizesScript shelf = Host.Add<ActivatePrizesScript>();
		shelf.itemList = items;
		GameObject[] shown = { shelf.puppy = new GameObject(), shelf.drill = new GameObject(), shelf.crud = new GameObject(), shelf.van = new GameObject(), shelf.demon = new GameObject(), shelf.goat = new GameObject() };
		TrollWheelSpinBehavior wheel = Host.Add<Animator>().gameObject.AddComponent<TrollWheelSpinBehavior>();
		wheel.leavingTextObject = Show.Hidden("Leaving Text");
		BoxCollider examiner = Host.Add<BoxCollider>("Player_Examiner"), player = Host.Add<BoxCollider>("Player");
		TeleportPlayerOnContact teleport = Host.Add<TeleportPlayerOnContact>();
		teleport.location = new Vector3(5, 6, 7);
		EngineLoop.Step();

		Assert.Equal(6, easyPrizes.Count(p => p.activeSelf));
		Assert.Equal(new[] { true, false, false, true, false, false }, shown.Select(p => p.activeSelf));
		options.hardMode = true;
		Host.Add<ActivateXObjectsScript>().objectList = hardPrizes.ToArray();
		EngineLoop.Step();
		Assert.Equal(3, hardPrizes.Count(p => p.activeSelf));

		Animator spin = wheel.GetComponent<Animator>();
		// Examine spins the wheel only while the examiner is in contact, and only once: after the
		// exit, taps do nothing.
		Host.Tap("Examine");
		Assert.Empty(spin.triggers);
		Host.Touch(wheel, examiner);
		Host.Tap("Examine");
		Assert.Equal(new[] { "spin" }, spin.triggers);
		Assert.True(wheel.leavingTextObject.activeSelf);
		Host.Touch(wheel, examiner, "OnTriggerExit");
		Host.Tap("Examine");
		Assert.Single(spin.triggers);

		// The teleport moves only the Player collider.
		Host.Touch(teleport, examiner);
		Assert.Equal(0f, examiner.transform.position.x);
		Host.Touch(teleport, player);
		Assert.Equal("(5, 6, 7)", player.transform.position.ToString());
	}

	[Fact]
	public void ScoresKeepTheTopTenInOrder()
	{
		ScoresSerializable scores = new ScoresSerializable();
		// A fresh table rejects 0 and accepts 1. Inserting 15 puts it first and drops the lowest
		// entry, so ten remain.
		Assert.False(scores.checkIfNewBest(0));
		Assert.True(scores.checkIfNewBest(1));
		scores.insertNewScore(15);
		Assert.Equal(new[] { 15, 9, 8, 7, 6, 5, 4, 3, 2, 1 }, scores.highScores);
	}

	[Fact]
	public void HighScoreTableShowsTheSaveOpensTheDoorAndRefusesOtherTypes()
	{
		Host.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "scores-" + System.Guid.NewGuid());
		ScoresSerializable saved = new ScoresSerializable();
		saved.insertNewScore(15);
		// The hard save holds ScoresSerializable, and the easy save a List<int> of another type.
		Save("hardModeScores", saved);
		Save("easyModeScores", new List<int> { 99 });
		GetHighScoreTable table = Host.Add<SuperTextMesh>().gameObject.AddComponent<GetHighScoreTable>();
		table.hardMode = true;
		table.lockedDoor = new GameObject("Door");
		EngineLoop.Step();

		// Heading plus ten scores, one per line. Loading the save also destroys the locked door.
		Assert.Equal("High Scores:\n15\n9\n8\n7\n6\n5\n4\n3\n2\n1\n", table.stm.text);
		Assert.True(table.lockedDoor == null);
		// A save of another type throws SerializationException.
		Assert.Throws<SerializationException>(() => table.ScoreFetcher("easyModeScores"));
	}

	/// <summary>
	/// Writes mode + ".sav" into persistentDataPath, the file the table then reads.
	/// </summary>
	static void Save(string mode, object scores)
	{
		using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, mode + ".sav")))
		{
			new BinaryFormatter().Serialize(file, scores);
		}
	}
}
