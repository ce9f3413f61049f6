/*
 * Runs a dialogue box driven by a Drawstring reader: Update starts a passage when setBegin is
 * raised, then each "Examine" press either finishes the text that is still revealing or fetches
 * the next line. Every line passes through SetText, which strips inline angle-bracket tags and
 * turns them into side effects: lighting, audience sounds, speaker voice, text box style, speech
 * bubble placement and animator triggers. An empty line closes the box and ends reading. Turning
 * the lights off also stutters and then winds down the stage music through two chained coroutines.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Fleece;
public class DefaultDialogueMachine : MonoBehaviour
{
	/// <summary>
	/// Begin and Continue both go through this one instance, so they advance the same dialogue.
	/// </summary>
	private Drawstring drawstring = new Drawstring();


	[Header("UI Visuals")]
	public GameObject dialogueBox;
	public SwitchTextboxMaterial textBoxSwitcher;
	public SuperTextMesh stm;

	[Header("Text and Controls")]
	public Jumper jumper;
	public bool readingDialogue = false;
	/// <summary>
	/// Raised by other code to start dialogue; Update clears it in the same frame it acts on it, so
	/// each raise starts a passage once.
	/// </summary>
	public bool setBegin = false;
	public bool speedReading = false;

	[Header("Character Animators")]
	public Animator kirstenAnimation;
	public Animator plantAnimation;
	public Animator moonAnimation;
	public Animator codeAnimation;
	public Animator hunterAnimation;
	public Animator contestantAnimation;
	public Animator gameWheelAnimation;
	public Animator audienceAnimation;

	[Header("Character Noises")]
	public AudioSource kirstenSpeaker;
	public AudioClip[] kirstenNoises;
	public AudioSource plantSpeaker;
	public AudioClip[] plantNoises;
	public AudioSource moonSpeaker;
	public AudioClip[] moonNoises;
	public AudioSource codeSpeaker;
	public AudioClip[] codeNoises;
	public AudioSource hunterSpeaker;
	public AudioClip[] hunterNoises;
	public AudioSource contestantSpeaker;
	public AudioClip[] contestantNoises;
	public SFXController audienceSoundFXScript;
	public AudioSource anywhereSpeaker;


	[Header("PlayerLooking")]
	public GameObject playerCamera;
	public GameObject speechBubble;

	[Header("Lights")]
	public Light[] stageLights;

	[Header("SceneMusic")]
	public AudioSource stageAudio;

	public void Begin()
	{
		Begin(jumper.passage);
	}

	public void Begin(Passage passage)
	{
		string text = drawstring.Begin(passage);
		SetText(text);
	}

	public void Continue()
	{
		string text = drawstring.Continue();
		SetText(text);
	}
	private void Start()
	{
	}
	private void Update()
	{
		// Opening the box and setting readingDialogue before Begin lets SetText close them again
		// if the first line is already empty.
		if (setBegin)
		{
			setBegin = false;
			readingDialogue = true;
			dialogueBox.SetActive(true);
			Begin();
		}
		// No input is handled while the game is paused with a zero time scale.
		if (Time.timeScale != 0)
		{
			// The else-if means one press either skips to the end of the revealing text or
			// advances, never both; the next line needs a second press.
			if (readingDialogue && stm.reading && Input.GetButtonDown("Examine"))
			{
				stm.SkipToEnd();
			}
			else if (readingDialogue && !stm.reading && Input.GetButtonDown("Examine"))
			{
				Continue();
			}
		}
	}

	public void SetText(string parsedText)
	{
		// An empty string marks the end of the dialogue: the box is hidden and input stops being
		// read until setBegin is raised again.
		if (parsedText.Length > 0)
		{
			// Lines with no "<" skip tag parsing entirely.
			if (parsedText.Contains("<"))
			{
				parsedText = SetAnimatorsAndBoxes(parsedText);
			}
			stm.text = parsedText;
		}
		else
		{
			stm.text = "";
			readingDialogue = false;
			dialogueBox.SetActive(false);
		}
	}

	/// <summary>
	/// Replace removes every copy of a tag, so a tag repeated in one line fires its effect once.
	/// Tags are checked in a fixed order, so if a line holds two speaker tags, the later block here
	/// wins for voice and bubble position. Tags not listed stay in the returned text.
	/// </summary>
	public string SetAnimatorsAndBoxes(string parsedText)
	{
		string newText = parsedText;

		// -------------------GENERAL-----------------------
		if (newText.Contains("<LightsOff>"))
		{
			newText = newText.Replace("<LightsOff>", "");
			StartCoroutine(LightSwitch(false));
		}
		if (newText.Contains("<LightsOn>"))
		{
			newText = newText.Replace("<LightsOn>", "");
			StartCoroutine(LightSwitch(true));
		}
		if (newText.Contains("<SFXLaugh>"))
		{
			newText = newText.Replace("<SFXLaugh>", "");
			audienceSoundFXScript.Laugh();
		}
		if (newText.Contains("<SFXCheer>"))
		{
			newText = newText.Replace("<SFXCheer>", "");
			audienceSoundFXScript.Cheer();
		}
		if (newText.Contains("<SFXBoo>"))
		{
			newText = newText.Replace("<SFXBoo>", "");
			audienceSoundFXScript.Boo();
		}



		// --------------TEXT AND SOUND-------------
		if (newText.Contains("<kirsten>"))
		{
			textBoxSwitcher.switchToKirsten = true;
			newText = newText.Replace("<kirsten>", "");
			stm.audioSource = kirstenSpeaker;
			stm.audioClips = kirstenNoises;
			speechBubble.transform.position = kirstenSpeaker.transform.position;
			speechBubble.transform.Translate(Vector3.up * 4.7f);
			
		}
		if (newText.Contains("<contestant>"))
		{
			textBoxSwitcher.switchToDefault = true;
			newText = newText.Replace("<contestant>", "");
			stm.audioSource = contestantSpeaker;
			stm.audioClips = contestantNoises;
			speechBubble.transform.position = contestantSpeaker.transform.position;
			speechBubble.transform.Translate(Vector3.up * 3.7f);
			speechBubble.transform.Translate(Vector3.right * 0.4f);
		}
		if (newText.Contains("<plant>"))
		{
			textBoxSwitcher.switchToPlant = true;
			newText = newText.Replace("<plant>", "");
			stm.audioSource = plantSpeaker;
			stm.audioClips = plantNoises;
			speechBubble.transform.position = gameWheelAnimation.transform.position;
			speechBubble.transform.Translate(Vector3.up * 6f);
		}
		if (newText.Contains("<moon>"))
		{
			textBoxSwitcher.switchToMoon = true;
			newText = newText.Replace("<moon>", "");
			stm.audioSource = moonSpeaker;
			stm.audioClips = moonNoises;
			speechBubble.transform.position = gameWheelAnimation.transform.position;
			speechBubble.transform.Translate(Vector3.up * 6f);
		}
		if (newText.Contains("<code>"))
		{
			textBoxSwitcher.switchToCode = true;
			newText = newText.Replace("<code>", "");
			stm.audioSource = codeSpeaker;
			stm.audioClips = codeNoises;
			speechBubble.transform.position = gameWheelAnimation.transform.position;
			speechBubble.transform.Translate(Vector3.up * 6f);
		}
		// Unlike the other speakers, this one plays through anywhereSpeaker and leaves the bubble
		// where it was.
		if (newText.Contains("<code2>"))
		{
			textBoxSwitcher.switchToCode = true;
			newText = newText.Replace("<code2>", "");
			stm.audioSource = anywhereSpeaker;
			stm.audioClips = codeNoises;
		}
		if (newText.Contains("<hunter>"))
		{
			textBoxSwitcher.switchToHunter = true;
			newText = newText.Replace("<hunter>", "");
			stm.audioSource = hunterSpeaker;
			stm.audioClips = hunterNoises;
			speechBubble.transform.position = gameWheelAnimation.transform.position;
			speechBubble.transform.Translate (Vector3.up * 6f);
		}
		// KIRSTEN ANIMATIONS

		if (newText.Contains("k:"))
		{
			if (newText.Contains("<k:idle>"))
			{
				kirstenAnimation.SetTrigger("idle");
				newText = newText.Replace("<k:idle>", "");
			}
			if (newText.Contains("<k:excited>"))
			{
				kirstenAnimation.SetTrigger("excited");
				newText = newText.Replace("<k:excited>", "");
			}
			if (newText.Contains("<k:excited2>"))
			{
				kirstenAnimation.SetTrigger("excited2");
				newText = newText.Replace("<k:excited2>", "");
			}
			if (newText.Contains("<k:thanking>"))
			{
				kirstenAnimation.SetTrigger("thanking");
				newText = newText.Replace("<k:thanking>", "");
			}
			if (newText.Contains("<k:talking>"))
			{
				kirstenAnimation.SetTrigger("talking");
				newText = newText.Replace("<k:talking>", "");
			}
			if (newText.Contains("<k:think>"))
			{
				kirstenAnimation.SetTrigger("think");
				newText = newText.Replace("<k:think>", "");
			}
		}

		// CONTESTANT ANIMATIONS
		if (newText.Contains("con:"))
		{
			if (newText.Contains("<con:melt1>"))
			{
				contestantAnimation.SetTrigger("melt1");
				newText = newText.Replace("<con:melt1>", "");
			}
			if (newText.Contains("<con:melt2>"))
			{
				contestantAnimation.SetTrigger("melt2");
				newText = newText.Replace("<con:melt2>", "");
			}
			if (newText.Contains("<con:melt3>"))
			{
				contestantAnimation.SetTrigger("melt3");
				newText = newText.Replace("<con:melt3>", "");
			}
			if (newText.Contains("<con:idle>"))
			{
				contestantAnimation.SetTrigger("idle");
				newText = newText.Replace("<con:idle>", "");
			}
		}

		// AUDIENCE ANIMATIONS
		if (newText.Contains("a:"))
		{
			if (newText.Contains("<a:idle>"))
			{
				audienceAnimation.SetTrigger("idle");
				newText = newText.Replace("<a:idle>", "");
			}
			if (newText.Contains("<a:cheer>"))
			{
				audienceAnimation.SetTrigger("cheer");
				newText = newText.Replace("<a:cheer>", "");
			}
		}

		// WHEEL ANIMATIONS
		if (newText.Contains("w:"))
		{
			if (newText.Contains("<w:spin>"))
			{
				gameWheelAnimation.SetTrigger("spin");
				newText = newText.Replace("<w:spin>", "");
			}
			if (newText.Contains("<w:moon>"))
			{
				gameWheelAnimation.SetTrigger("moon");
				newText = newText.Replace("<w:moon>", "");
			}
			if (newText.Contains("<w:plant>"))
			{
				// Tag and trigger names differ here: <w:plant> fires "venus", <w:hunter> fires
				// "crusade" and <w:code> fires "password".
				gameWheelAnimation.SetTrigger("venus");
				newText = newText.Replace("<w:plant>", "");
			}
			if (newText.Contains("<w:hunter>"))
			{
				gameWheelAnimation.SetTrigger("crusade");
				newText = newText.Replace("<w:hunter>", "");
			}
			if (newText.Contains("<w:code>"))
			{
				gameWheelAnimation.SetTrigger("password");
				newText = newText.Replace("<w:code>", "");
			}
		}

		// CHARACTER ANIMATIONS
		if (newText.Contains("m:"))
		{
			if (newText.Contains("<m:idle>"))
			{
				moonAnimation.SetTrigger("idle");
				newText = newText.Replace("<m:idle>", "");
			}
			if (newText.Contains("<m:talk>"))
			{
				moonAnimation.SetTrigger("talk");
				newText = newText.Replace("<m:talk>", "");
			}
		}
		if (newText.Contains("p:"))
		{
			if (newText.Contains("<p:idle>"))
			{
				plantAnimation.SetTrigger("idle");
				newText = newText.Replace("<p:idle>", "");
			}
			if (newText.Contains("<p:talk>"))
			{
				plantAnimation.SetTrigger("talk");
				newText = newText.Replace("<p:talk>", "");
			}
		}
		if (newText.Contains("h:"))
		{
			if (newText.Contains("<h:idle>"))
			{
				hunterAnimation.SetTrigger("idle");
				newText = newText.Replace("<h:idle>", "");
			}
			if (newText.Contains("<h:talk>"))
			{
				hunterAnimation.SetTrigger("talk");
				newText = newText.Replace("<h:talk>", "");
			}
		}
		if (newText.Contains("c:"))
		{
			if (newText.Contains("<c:idle>"))
			{
				codeAnimation.SetTrigger("idle");
				newText = newText.Replace("<c:idle>", "");
			}
			if (newText.Contains("<c:talk>"))
			{
				codeAnimation.SetTrigger("talk");
				newText = newText.Replace("<c:talk>", "");
			}
		}

		return newText;
	}

	void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus)
		{
			// Rebuilds the text mesh when the window regains focus.
			stm.Rebuild();
		}
	}

	/// <summary>
	/// Switches lights one by one, waiting 0.3 s before each, so four lights finish after 1.2 s.
	/// Turning them off also starts the music slowdown in parallel.
	/// </summary>
	IEnumerator LightSwitch(bool lightsOn)
	{

		if (!lightsOn)
		{
			StartCoroutine(SlowDownMusic());
		}
		for (int i = 0; i < stageLights.Length; i++)
		{
			yield return new WaitForSeconds(0.3f);
			stageLights[i].enabled = lightsOn;
		}
	}

	/// <summary>
	/// Despite the name, this is the rate at which pitch, not volume, drops per second in
	/// SlowDownMusic.
	/// </summary>
	public float volumeSlowdownSpeed = 0.2f;

	/// <summary>
	/// Stutters, then winds down: for 15 ticks of 0.2 s (about 3 s) the playback time is jumped
	/// back to where it stood at the start. After that, pitch falls each frame until it reaches
	/// zero and the clip is stopped. At pitch 1 and speed 0.2 the fall takes about 5 s.
	/// </summary>
	IEnumerator SlowDownMusic()
	{
		float skippingPoint = stageAudio.time;
		for (int i = 0; i < 15; i++)
		{
			yield return new WaitForSeconds(0.2f);
			stageAudio.time = skippingPoint;
		}
		while (stageAudio.pitch > 0)
		{
			stageAudio.pitch -= Time.deltaTime * volumeSlowdownSpeed;
			yield return null;
		}
		stageAudio.Stop();
	}


}
