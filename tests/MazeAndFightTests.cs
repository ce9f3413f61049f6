/*
 * Exercises the bramble maze, the drill pickup and the demon fight by wiring components through
 * their fields, stepping the engine loop and feeding simulated contacts, buttons and axes. Each
 * test resets the host, builds its scene and steps once before acting. Time passes only through
 * EngineLoop.Step or Run, so each timing assertion depends on how far the loop was advanced before
 * it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MazeAndFightTests
{
	/// <summary>
	/// Builds and starts a bramble maze, easy or hard. The step before StartGame lets the freshly
	/// added components start up, and the two after it let the game build the maze before any test
	/// inspects it.
	/// </summary>
	static (MuncherSetup setup, VenusGameSetup maze, VenusHandController hand, Show show) Maze(bool hard)
	{
		Host.Reset();
		Show show = Show.Build();
		show.stage.SetActive(true);
		show.timer.SetActive(true);
		show.options.hardMode = hard;
		show.cutscene.codeGameIntro = Host.Line("<code>On to the passcodes");
		MuncherSetup setup = Host.Add<MuncherSetup>();
		setup.options = show.options;
		setup.brambleGameArea = show.cutscene.brambleZoneArea;
		setup.muncherInfoScreen = show.cutscene.munchScreen;
		setup.playerCamera = show.cutscene.mainPlayerCamera;
		// Game length sets the ring count and trap amount the traps per ring. Easy gives 3 rings
		// and 3 × 2 = 6 traps, hard gives 5 rings and 5 × 4 = 20, as the two maze tests assert.
		setup.easyGameLength = 3;
		setup.easyTrapAmount = 2;
		setup.hardGameLength = 5;
		setup.hardTrapAmount = 4;
		// Maze and hand sit under the bramble area, which finishing the game deactivates.
		VenusGameSetup maze = setup.venusGameController = Show.Add<VenusGameSetup>("Maze", null, setup.brambleGameArea);
		maze.cutsceneControl = show.cutscene;
		maze.ringPrefab = GameObject.Prefab("Ring");
		// Tags let FindGameObjectsWithTag collect the spawned clones, and the colliders are what
		// the contacts hand to the hand.
		maze.ringPrefab.tag = "Game_Venus_Ring";
		maze.ringPrefab.AddComponent<BoxCollider>();
		maze.trapPrefab = GameObject.Prefab("Trap");
		maze.trapPrefab.tag = "Game_Venus_Trap";
		maze.trapPrefab.AddComponent<SphereCollider>();
		VenusHandController hand = Show.Add<VenusHandController>("Hand", null, setup.brambleGameArea);
		hand.gameSetup = maze;
		EngineLoop.Step();
		setup.StartGame();
		EngineLoop.Step();
		EngineLoop.Step();
		return (setup, maze, hand, show);
	}

	[Fact]
	public void BrambleMazeIsBuiltPlayedAndFinished()
	{
		var (setup, maze, hand, show) = Maze(false);
		GameObject[] rings = GameObject.FindGameObjectsWithTag("Game_Venus_Ring");
		GameObject[] traps = GameObject.FindGameObjectsWithTag("Game_Venus_Trap");
		Assert.Equal(3, rings.Length);
		Assert.Equal(6, traps.Length);
		// Each ring lies at its own depth, so the three z values are all distinct.
		Assert.Equal(3, rings.Select(r => r.transform.position.z).Distinct().Count());
		// Traps lie on a circle of ringRadius around their parent ring, checked to three decimals.
		Assert.All(traps, t => Assert.Equal(maze.ringRadius, Vector3.Distance(t.transform.position, t.transform.parent.position), 3));
		Assert.False(setup.muncherInfoScreen.activeSelf);
		Assert.True(show.timer.GetComponent<TimerCountDown>().countingDown);

		Host.Touch(hand, traps[0].GetComponent<SphereCollider>());
		Host.Touch(hand, traps[1].GetComponent<SphereCollider>());
		Assert.Equal(3, hand.health);

		// The hand moves on by itself, and the axes steer it across.
		Vector3 start = hand.transform.position;
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", -1);
		EngineLoop.Run(0.5f);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		Vector3 moved = hand.transform.position - start;
		// Half a second of steering moves the hand about 2.5 along each axis, so both the forward
		// drift and the steering come out near 5 units per second.
		Assert.InRange(moved.z, 2.4f, 2.7f);
		Assert.InRange(moved.x, 2.4f, 2.7f);
		Assert.InRange(moved.y, -2.7f, -2.4f);

		// Each ring's contact comes where the hand reaches it, and counts once however often.
		foreach (GameObject ring in rings.OrderBy(r => r.transform.position.z))
		{
			// The 1000-frame cap ends the loop if the hand never arrives, so the distance check
			// fails instead of hanging.
			for (int frame = 0; frame < 1000 && hand.transform.position.z < ring.transform.position.z; frame++) EngineLoop.Step();
			// Checked before each ring is touched. If repeat contacts counted, four would already
			// be in by the third ring and the game would end early.
			Assert.False(show.cutscene.plantGameDone);
			Assert.InRange(Vector3.Distance(hand.transform.position, ring.transform.position), 0f, maze.ringRadius);
			Host.Touch(hand, ring.GetComponent<BoxCollider>());
			Host.Touch(hand, ring.GetComponent<BoxCollider>());
		}
		// A tenth of a second gives the finish time to run.
		EngineLoop.Run(0.1f);
		Assert.True(show.cutscene.plantGameDone);
		Assert.False(show.cutscene.brambleZoneArea.activeSelf);
		// The next intro line appears without its leading <code> tag.
		Assert.Equal("On to the passcodes", show.stm.text);
	}

	[Fact]
	public void HardBrambleMazeHasMoreRingsAndTraps()
	{
		Maze(true);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Game_Venus_Ring").Length);
		Assert.Equal(20, GameObject.FindGameObjectsWithTag("Game_Venus_Trap").Length);
	}

	/// <summary>
	/// Health 5 must put the drill in the right hand and health 3 in the left.
	/// </summary>
	[Theory]
	[InlineData(5, true)]
	[InlineData(3, false)]
	public void DrillPickupPutsTheDrillInTheHandHealthLeaves(int health, bool rightHand)
	{
		Host.Reset();
		FirstPersonAIO player = Host.Add<FirstPersonAIO>("Player");
		Rigidbody body = player.gameObject.AddComponent<Rigidbody>();
		JumpGravityEffect gravity = player.gameObject.AddComponent<JumpGravityEffect>();
		BoxCollider playerCollider = player.gameObject.AddComponent<BoxCollider>();
		GetDrill pickup = Host.Add<GetDrill>();
		pickup.fpsPlayer = player.gameObject;
		pickup.playerDrillItemRightHand = Show.Hidden("Right Drill");
		pickup.playerDrillItemLeftHand = Show.Hidden("Left Drill");
		pickup.drillGetAnimation = Host.Add<Animator>();
		pickup.worldDrill = new GameObject("World Drill");
		pickup.demoDemonAnimator = Host.Add<Animator>();
		pickup.venusHand = Host.Add<VenusHandController>();
		pickup.venusHand.health = health;
		EngineLoop.Step();

		// Falling pulls harder than rising.
		body.velocity = new Vector3(0, -1, 0);
		EngineLoop.Step();
		Assert.True(body.velocity.y < -1.2f);
		// This position is recorded so that its restoration after the pickup can be checked.
		player.transform.position = new Vector3(1, 2, 3);

		Host.Touch(pickup, playerCollider);
		// The pickup moves the player to about y −298 and freezes both movement and the jump
		// gravity.
		Assert.Equal(-298f, player.transform.position.y, 1);
		Assert.False(player.playerCanMove);
		Assert.False(gravity.enabled);
		Host.Tap("Examine");
		Assert.Equal(new[] { "appear", "poof" }, pickup.drillGetAnimation.triggers);
		// After 2.1 s the sequence is over: the player is back at (1, 2, 3), can move again and
		// has zero velocity.
		EngineLoop.Run(2.1f);
		Assert.Equal(new Vector3(1, 2, 3).ToString(), player.transform.position.ToString());
		Assert.True(player.playerCanMove);
		Assert.Equal(Vector3.zero.ToString(), body.velocity.ToString());
		Assert.Equal(rightHand, pickup.playerDrillItemRightHand.activeSelf);
		Assert.Equal(!rightHand, pickup.playerDrillItemLeftHand.activeSelf);
		// == is used because a destroyed Unity object compares equal to null. The pickup removes
		// both the world drill and itself.
		Assert.True(pickup.worldDrill == null);
		Assert.True(pickup == null);
	}
}

public class DemonFightTests
{
	/// <summary>
	/// Hidden object with a tag, so the drill's trigger handler can tell eye colliders apart.
	/// </summary>
	static GameObject Hidden(string name, string tag = "Untagged")
	{
		GameObject g = Show.Hidden(name);
		g.tag = tag;
		return g;
	}

	static DrillController Drill()
	{
		// Builds a drill on an object that carries a Rigidbody2D. Its spawn point at y −50 is
		// where a bullet hit sends it back.
		DrillController drill = Host.Add<Rigidbody2D>().gameObject.AddComponent<DrillController>();
		drill.drillObject = Host.Add<Image>().gameObject;
		drill.drillSpawnPoint = new GameObject("Drill Spawn");
		drill.drillSpawnPoint.transform.position = new Vector3(0, -50, 0);
		drill.drillAlert = Hidden("Alert");
		drill.bloodSpawnPoint = new GameObject("Blood Spawn");
		drill.bloodParticle = GameObject.Prefab("Blood");
		drill.eyeAnim = Host.Add<Animator>();
		return drill;
	}

	[Fact]
	public void DemonChargesWhenLookedAtAndTheDrillFightOpensTheExit()
	{
		Host.Reset();
		Show show = Show.Build();
		show.timer.SetActive(true);
		show.player.AddComponent<Rigidbody>();
		DrillController drill = Drill();
		DemonGameController control = Host.Add<DemonGameController>("Game_Demon_Controller");
		// Two demons to kill. Start-up already sets the counter to 1.
		control.demonsToKill = 2;
		control.exitHall = Hidden("Exit");
		control.blockedDoor = new GameObject("Door");
		control.runText = Host.Add<SuperTextMesh>();
		AudioSource music = Host.Add<AudioSource>("Game_Demon_Music");
		GameObject eye = Hidden("Eye");
		Animator bullets = Host.Add<Animator>();
		control.demons = Enumerable.Range(0, 2).Select(i =>
		{
			GameObject horse = Hidden("Demon " + i, "Game_Demon_Horse");
			horse.transform.position = new Vector3(0, 0, 10);
			horse.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			horse.AddComponent<Animator>();
			DemonBehavior demon = horse.AddComponent<DemonBehavior>();
			demon.player = show.player;
			demon.mainCamera = show.cutscene.mainPlayerCamera;
			demon.drillEyeGameObject = eye;
			demon.bulletSpawnerAnimator = bullets;
			demon.drillGameInfo = drill;
			return horse;
		}).ToArray();
		GameObject[] demons = control.demons;
		DemonSetup setup = Host.Add<DemonSetup>();
		setup.player = show.player;
		setup.playerControls = show.player.GetComponent<FirstPersonAIO>();
		setup.spawnPoint = new GameObject("Spawn");
		setup.demonControllerScript = control;
		setup.gameInfoUI = show.cutscene.demonScreen;
		setup.demonArea = show.cutscene.demonGameArea;
		setup.postProAnim = show.fades;
		setup.mainStage = show.stage;
		EngineLoop.Step();

		setup.StartGame();
		Assert.True(setup.demonArea.activeSelf);
		// Start-up shows the area, sets the counter to 1, activates exactly one demon and keeps
		// the exit hidden.
		Assert.Equal(1, control.demonDefeatCounter);
		Assert.Equal(1, demons.Count(d => d.activeSelf));
		Assert.False(control.exitHall.activeSelf);
		GameObject first = demons.Single(d => d.activeSelf);
		Animator firstAnimator = first.GetComponent<Animator>();

		// Looked at, it charges the player.
		EngineLoop.Run(0.5f);
		Assert.Contains("anger", firstAnimator.triggers);
		// In half a second the watched demon closes from z 10 to between 3 and 6.
		Assert.InRange(first.transform.position.z, 3f, 6f);

		// Contact freezes the player, shows the drill eye and fires exactly one bullet pattern
		// trigger.
		Host.Touch(first.GetComponent<DemonBehavior>(), show.playerCollider);
		Assert.False(setup.playerControls.playerCanMove);
		Assert.True(eye.activeSelf);
		Assert.StartsWith("Pattern", bullets.triggers.Single());
		// A collider tagged Game_Demon_Eye is what lets the drill hurt the eye.
		drill.SendMessage("OnTriggerEnter2D", Hidden("Eye Collider", "Game_Demon_Eye").AddComponent<BoxCollider2D>());
		Assert.True(drill.canHurtEye);
		Input.PressButton("Fire1");
		// Fire1 stays held until the demon vanishes, which lands between 5.5 and 6 s. The
		// 400-frame cap stops a fight that never ends.
		for (int i = 0; i < 400 && !firstAnimator.triggers.Contains("vanish"); i++) EngineLoop.Step();
		Input.ReleaseButton("Fire1");
		Assert.InRange(Time.time, 5.5f, 6f);
		Assert.Contains("vanish", firstAnimator.triggers);
		Assert.True(setup.playerControls.playerCanMove);
		// The eye health reads 5 again once the demon has vanished.
		Assert.Equal(5f, drill.eyeHealth);
		Assert.False(eye.activeSelf);
		Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Blood(Clone)");

		// With the counter at 1 and two demons to kill, this single defeat opens the exit, hides
		// the door and activates the second demon.
		EngineLoop.Run(2.1f);
		Assert.True(first == null);
		Assert.True(demons.Single(d => d != first).activeSelf);
		Assert.Equal("<w>It ran away!", control.runText.text);
		Assert.True(control.exitHall.activeSelf);
		Assert.False(control.blockedDoor.activeSelf);
	}

	[Fact]
	public void BulletRingsHurtTheDrillUntilItRecovers()
	{
		Host.Reset();
		DrillController drill = Drill();
		RadialBulletController spawner = Host.Add<RadialBulletController>();
		// Four projectiles per ring at speed 2, one ring per second.
		spawner.numberOfProjectiles = 4;
		spawner.projectileSpeed = 2;
		spawner.spawnFrequency = 1;
		spawner.ProjectilePrefab = GameObject.Prefab("Bullet");
		spawner.ProjectilePrefab.tag = "Game_Demon_Bullet";
		spawner.ProjectilePrefab.AddComponent<Rigidbody2D>();
		spawner.ProjectilePrefab.AddComponent<BoxCollider2D>();
		EngineLoop.Step();

		// At 1.05 s exactly one ring of four exists. The first bullet heads along +y and the
		// second along +x, 90° apart, which is 360 / 4.
		EngineLoop.Run(1.05f);
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Game_Demon_Bullet");
		Assert.Equal(4, bullets.Length);
		Vector2[] velocities = bullets.Select(b => b.GetComponent<Rigidbody2D>().velocity).ToArray();
		Assert.All(velocities, v => Assert.Equal(2f, v.magnitude, 3));
		Assert.Equal(2f, velocities[0].y, 3);
		Assert.Equal(2f, velocities[1].x, 3);
		EngineLoop.Run(0.5f);
		// About 0.55 s of flight at speed 2 puts the first bullet near y 1.1.
		Assert.InRange(bullets[0].transform.position.y, 0.9f, 1.2f);

		// The drill turns and moves on its axes.
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 1);
		EngineLoop.Run(0.1f);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		Assert.NotEqual(Quaternion.identity.w, drill.transform.rotation.w);
		Assert.NotEqual(0f, drill.transform.position.y);

		// A bullet hit destroys the bullet, returns the drill to y −50, slows it to 50 and halves
		// its alpha. After 2.1 s it is back to 150 and full alpha.
		drill.SendMessage("OnTriggerEnter2D", bullets[0].GetComponent<BoxCollider2D>());
		EngineLoop.Step();
		Assert.True(bullets[0] == null);
		Assert.Equal(50f, drill.movementSpeed);
		Assert.Equal(0.5f, drill.drillObject.GetComponent<Image>().color.a);
		Assert.Equal(-50f, drill.transform.position.y);
		EngineLoop.Run(2.1f);
		Assert.Equal(150f, drill.movementSpeed);
		Assert.Equal(1f, drill.drillObject.GetComponent<Image>().color.a);
		EngineLoop.Run(10f);
		Assert.DoesNotContain(bullets[1], GameObject.FindGameObjectsWithTag("Game_Demon_Bullet"));
	}
}
