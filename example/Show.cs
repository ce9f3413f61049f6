// The host's part of the title and the stage: the objects that the scenes would hold, wired as
// the inspector would wire them, for the engine stand-in to run.
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Build fills every field with an object or component that it also wires into the scripts, so the
/// host reads the very objects the scripts use.
/// </summary>
public class Show
{
	public GameObject player, stage, title, dialogueBox, timer, typeScreen;
	public BoxCollider playerCollider;
	public GlobalOptions options;
	public PostProcessingAnimations fades;
	public DefaultDialogueMachine dialogue;
	public SuperTextMesh stm;
	public SwitchTextboxMaterial textBox;
	public SFXController audience;
	public Animator kirsten;
	public MainCutsceneControllerScript cutscene;
	public StartGameScript start;

	/// <summary>
	/// Makes a new object with the given name, tags it only when a tag is given, puts it under
	/// parent only when one is given, and returns the one component it adds; the object itself is
	/// left active, so it runs once every parent above it is active.
	/// </summary>
	public static T Add<T>(string name, string tag = null, GameObject parent = null) where T : Component, new()
	{
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Deactivates the object before parenting it, so neither it nor anything later put under it
	/// counts as active until a script calls SetActive(true) on it.
	/// </summary>
	public static GameObject Hidden(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	public static Show Build()
	{
		Show s = new Show();
		s.title = new GameObject("Title");
		// The stage starts hidden, and the dialogue machine, the cast, the lights and the show
		// control are all put under it, so EngineLoop.Live skips them (no Start, no Update) until
		// the stage is activated.
		s.stage = Hidden("Stage");
		// The player's object is tagged Player, and its collider is what Program passes to the
		// start trigger's OnTriggerEnter; the first-person controls and the camera go on this same
		// object.
		s.playerCollider = Add<BoxCollider>("Player", "Player");
		s.player = s.playerCollider.gameObject;
		FirstPersonAIO controls = s.player.AddComponent<FirstPersonAIO>();
		Camera camera = s.player.AddComponent<Camera>();
		s.options = Add<GlobalOptions>("Options", "Game_Options");

		// The timer and its text start hidden, while the cherub baby's animator is an active
		// object of its own at the root.
		s.timer = Hidden("Timer");
		s.timer.tag = "Timer_Almighty";
		s.timer.AddComponent<SuperTextMesh>();
		TimerCountDown countdown = s.timer.AddComponent<TimerCountDown>();
		countdown.cherubBaby = Add<Animator>("Cherub Baby");

		PostProcessVolume volume = Add<PostProcessVolume>("Volume");
		volume.profile = ScriptableObject.CreateInstance<PostProcessProfile>();
		volume.profile.settings.Add(ScriptableObject.CreateInstance<ChromaticAberration>());
		volume.profile.settings.Add(ScriptableObject.CreateInstance<RetroPostProcessEffect>());
		// The camera was added to the player, so this fade component sits on the player's object,
		// which is where EngineLoop looks for OnRenderImage while the camera is enabled; it
		// reaches the effects through the volume set next.
		s.fades = camera.gameObject.AddComponent<PostProcessingAnimations>();
		s.fades.volume = volume;

		// The dialogue box with its text and sprite switcher, and the stage's cast.
		s.dialogueBox = Hidden("Dialogue Box");
		s.dialogueBox.AddComponent<Image>();
		s.textBox = s.dialogueBox.AddComponent<SwitchTextboxMaterial>();
		// Program prints this text and polls its reading flag; the text shares the hidden dialogue
		// box with the sprite switcher, so the host prints only once the box is shown.
		s.stm = s.dialogueBox.AddComponent<SuperTextMesh>();
		DefaultDialogueMachine d = s.dialogue = Add<DefaultDialogueMachine>("Dialogue", null, s.stage);
		d.dialogueBox = s.dialogueBox;
		d.textBoxSwitcher = s.textBox;
		d.stm = s.stm;
		d.kirstenAnimation = s.kirsten = Add<Animator>("Kirsten", null, s.stage);
		d.plantAnimation = Add<Animator>("Plant", null, s.stage);
		d.moonAnimation = Add<Animator>("Moon", null, s.stage);
		d.codeAnimation = Add<Animator>("Code", null, s.stage);
		d.hunterAnimation = Add<Animator>("Hunter", null, s.stage);
		d.contestantAnimation = Add<Animator>("Contestant", null, s.stage);
		d.gameWheelAnimation = Add<Animator>("Game Wheel", null, s.stage);
		d.audienceAnimation = Add<Animator>("Audience", null, s.stage);
		// Six of the cast get a speaker on their own object; the game wheel gets none, and the
		// audience's speaker belongs to its SFXController below.
		d.kirstenSpeaker = d.kirstenAnimation.gameObject.AddComponent<AudioSource>();
		d.plantSpeaker = d.plantAnimation.gameObject.AddComponent<AudioSource>();
		d.moonSpeaker = d.moonAnimation.gameObject.AddComponent<AudioSource>();
		d.codeSpeaker = d.codeAnimation.gameObject.AddComponent<AudioSource>();
		d.hunterSpeaker = d.hunterAnimation.gameObject.AddComponent<AudioSource>();
		d.contestantSpeaker = d.contestantAnimation.gameObject.AddComponent<AudioSource>();
		// Only Kirsten and the contestant get voice clips, one each.
		d.kirstenNoises = new[] { new AudioClip { name = "kirsten voice" } };
		d.contestantNoises = new[] { new AudioClip { name = "contestant voice" } };
		d.anywhereSpeaker = Add<AudioSource>("Anywhere Speaker");
		s.audience = d.audienceSoundFXScript = d.audienceAnimation.gameObject.AddComponent<SFXController>();
		s.audience.audienceSpeaker = d.audienceAnimation.gameObject.AddComponent<AudioSource>();
		s.audience.laughClips = new[] { new AudioClip { name = "laugh" } };
		// PlayRandom draws Random.Range(0, Length), whose integer form never returns the upper
		// bound, so laugh and boo always play their single clip and cheer plays index 0 or 1,
		// cheer or whoop.
		s.audience.cheerClips = new[] { new AudioClip { name = "cheer" }, new AudioClip { name = "whoop" } };
		s.audience.booClips = new[] { new AudioClip { name = "boo" } };
		// Since the camera sits on the player, the dialogue machine's player camera is the
		// player's own object.
		d.playerCamera = camera.gameObject;
		d.speechBubble = new GameObject("Speech Bubble");
		d.stageLights = new[] { Add<Light>("Light 1", null, s.stage), Add<Light>("Light 2", null, s.stage) };
		d.stageAudio = Add<AudioSource>("Stage Music", null, s.stage);

		MainCutsceneControllerScript c = s.cutscene = Add<MainCutsceneControllerScript>("Show Control", null, s.stage);
		c.gameOptions = s.options;
		c.player = s.player;
		c.playerControls = controls;
		c.mainPlayerCamera = camera;
		// This spawn object is shared, because the start trigger gets it below as playerSpawn, so
		// both scripts point at the same spot.
		c.playerStageSpawn = new GameObject("Stage Spawn");
		c.timerScript = countdown;
		c.cameraAnimation = s.fades;
		c.dialogueController = d;
		// Each game area and info screen starts hidden at the root, outside the stage.
		c.typerArea = Hidden("Typing Area");
		c.typerAreaUI = Hidden("Typing UI");
		c.brambleZoneArea = Hidden("Bramble Zone");
		c.codeGameArea = Hidden("Code Area");
		c.demonGameArea = Hidden("Demon Area");
		// The typing info screen is also kept on Show because Program runs frames until this
		// object becomes active.
		c.typeScreen = s.typeScreen = Hidden("Typing Info Screen");
		c.munchScreen = Hidden("Muncher Info Screen");
		c.codeScreen = Hidden("Code Info Screen");
		c.demonScreen = Hidden("Demon Info Screen");
		// The show control uses the same stage music source as the dialogue machine.
		c.stageAudio = d.stageAudio;

		// The start trigger sits under the title, which was made active, so its Start runs on
		// Program's first Step, before Program sends it OnTriggerEnter.
		StartGameScript g = s.start = Add<StartGameScript>("Start Trigger", null, s.title);
		g.player = s.player;
		g.stage = s.stage;
		g.titleArea = s.title;
		g.playerSpawn = c.playerStageSpawn;
		g.options = s.options;
		g.timer = s.timer;
		g.mainControl = c;
		g.camanim = s.fades;
		g.titleMusicObj = Add<AudioSource>("Title Music", null, s.title).gameObject;
		return s;
	}
}
