/*
 * Runs a Fleece dialogue passage through a SuperTextMesh box. Another script sets jumper and
 * setBegin. On the next Update this script shows the box, freezes movement and starts the passage,
 * and each Examine press either finishes the line being typed or fetches the next chunk. SetText
 * strips the custom tags that switch textbox art, voice clips, timer pauses and the finale. An
 * empty chunk closes the dialogue and then either restores movement or runs the final-game
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EscapeDialogueMachine : MonoBehaviour
{
    public Fleece.Jumper jumper;

    // ui controller variables
    public bool readingDialogue = false, setBegin = false;

    [Header("UI Visuals")]
    public GameObject dialogueBox;
    public SwitchTextboxMaterial textBoxSwitcher;
    public SuperTextMesh stm;
    public PostProcessingAnimations cameraAnimation;
    public GameObject finalGameScreen;
    public TimerCountDown timerScript;
    public GlobalOptions optionScript;


    [Header("Player")]
    public FirstPersonAIO playerControls;


    [Header("Text and Controls")]
    public bool speedReading = false;
    bool timerPauseTemp = false;

    [Header("Character Noises")]
    public AudioSource noiseSource;
    public AudioClip[] kirstenNoises;
    public AudioClip[] plantNoises;
    public AudioClip[] moonNoises;
    public AudioClip[] codeNoises;
    public AudioClip[] hunterNoises;
    public AudioClip[] contestantNoises;


    [Header("Chapter Control")]
    public bool activateFinalGame = false;
    public AudioSource prizeRoomMusic;

    Fleece.Drawstring drawstring = new Fleece.Drawstring();

    void Start()
    {

    }

    private void Update()
    {
        if (setBegin == true)
        {
            // Voice clips chosen by speaker tags play through noiseSource.
            stm.audioSource = noiseSource;

            setBegin = false;
            readingDialogue = true;
            dialogueBox.SetActive(true);
            playerControls.playerCanMove = false;
            Begin();
        }
        // Input is ignored while time is scaled to zero, so dialogue cannot advance while the game
        // is paused.
        if (Time.timeScale != 0)
        {
            // A press during typing only completes the current line, and a later press advances,
            // so a single press never skips a line before it is fully shown.
            if (readingDialogue == true && stm.reading == true && Input.GetButtonDown("Examine"))
            {
                stm.SkipToEnd();
            }
            else if (readingDialogue == true && stm.reading == false && Input.GetButtonDown("Examine"))
            {
                Continue();
            }
        }
    }

    // MAIN BEGGINING OF THE FLEECE SYSTEM

    public void Begin()
    {
        Begin(jumper.passage);
    }
    public void Begin(Fleece.Passage passage)
    {
        ///pass first bit of the passage to Text object
        SetText(drawstring.Begin(passage));
    }
    public void Continue()
    {
        ///grab next chain of text/actions from the drawstring, pass to Text object
        SetText(drawstring.Continue());
    }



    public void SetText(string parsedText)
    {
        // An empty result marks the end of the passage.
        if (parsedText.Length > 0)
        {
            //set visuals here
            if (parsedText.Contains("<"))
            {
                // Only chunks containing '<' are parsed. Tags not handled in SetAnimatorsAndBoxes
                // stay in the text for SuperTextMesh to interpret.
                parsedText = SetAnimatorsAndBoxes(parsedText);
            }
            stm.text = parsedText;
        }
        else
        {
            //deactivate all visuals here
            if (timerPauseTemp == true)
            {
                timerPauseTemp = false;
                timerScript.activateTimer = true;
            }
            stm.text = "";
            readingDialogue = false;
            dialogueBox.SetActive(false);
            // With the finale flag set, movement is not restored here; FinalGameStart disables the
            // controls instead.
            if (activateFinalGame == true)
            {
                StartCoroutine(FinalGameStart());
                activateFinalGame = false;
            }
            else
            {
                playerControls.playerCanMove = true;
            }
        }
    }



    /// <summary>
    /// Each Replace removes every occurrence of its tag. Speaker tags set a one-shot flag that
    /// SwitchTextboxMaterial consumes on its next Update. If several speaker tags appear in one
    /// chunk, the voice clips of the last one checked win.
    /// </summary>
    string SetAnimatorsAndBoxes(string parsedText)
    {
        string cutString = parsedText;

        if (cutString.Contains("<kirsten>"))
        {
            textBoxSwitcher.switchToKirsten = true;
            cutString = cutString.Replace("<kirsten>", "");
            stm.audioClips = kirstenNoises;
        }

        if (cutString.Contains("<contestant>"))
        {
            textBoxSwitcher.switchToDefault = true;
            cutString = cutString.Replace("<contestant>", "");
            stm.audioClips = contestantNoises;
        }

        if (cutString.Contains("<plant>"))
        {
            textBoxSwitcher.switchToPlant = true;
            cutString = cutString.Replace("<plant>", "");
            stm.audioClips = plantNoises;
        }

        if (cutString.Contains("<moon>"))
        {
            textBoxSwitcher.switchToMoon = true;
            cutString = cutString.Replace("<moon>", "");
            stm.audioClips = moonNoises;
        }

        if (cutString.Contains("<code>"))
        {
            textBoxSwitcher.switchToCode = true;
            cutString = cutString.Replace("<code>", "");
            stm.audioClips = codeNoises;
        }

        if (cutString.Contains("<hunter>"))
        {
            textBoxSwitcher.switchToHunter = true;
            cutString = cutString.Replace("<hunter>", "");
            stm.audioClips = hunterNoises;
        }

        if (cutString.Contains("<finale>"))
        {
            activateFinalGame = true;
            cutString = cutString.Replace("<finale>", "");
        }

        if (cutString.Contains("<pauseTimer>"))
        {
            timerScript.deactiveTimer = true;
            cutString = cutString.Replace("<pauseTimer>", "");
        }
        

        if (cutString.Contains("<pause>"))
        {
            timerScript.deactiveTimer = true;
            cutString = cutString.Replace("<pause>", "");
            timerPauseTemp = true;
        }



        return cutString;
        
    }

    IEnumerator FinalGameStart()
    {
        cameraAnimation.fadeOutTrigger = true;
        yield return new WaitForSeconds(5);
        prizeRoomMusic.Stop();
        // The timer is stopped for the final game only outside hard mode, so in hard mode it keeps
        // running.
        if (optionScript.hardMode == false)
        {
            timerScript.deactiveTimer = true;
        }
        playerControls.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        finalGameScreen.SetActive(true);

        yield break;
    }
}
