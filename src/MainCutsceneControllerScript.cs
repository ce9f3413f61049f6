/*
 * Sequences the show: the intro dialogue, then the typing, plant, code and demon minigames, with a
 * dialogue between each. Public flags such as beginGame and finishTypingGame are set from outside
 * and consumed once in Update. Each End method re-enables the player, hides the finished area,
 * fades in and hands the next Fleece jumper to the dialogue machine. A post-dialogue flag then
 * waits for that dialogue to finish. After that, the matching Start coroutine fades out, fades the
 * stage music and shows the next game's info screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCutsceneControllerScript : MonoBehaviour
{
    [Header("Activate Game Trigger")]
    public bool beginGame;

    [Header("Plugs")]
    public GlobalOptions gameOptions;
    public GameObject player;
    public FirstPersonAIO playerControls;
    public Camera mainPlayerCamera;
    public GameObject playerStageSpawn;
    public TimerCountDown timerScript;
    public PostProcessingAnimations cameraAnimation;
    public DefaultDialogueMachine dialogueController;

    [Header("Game Areas")]
    public GameObject typerArea;
    public GameObject typerAreaUI;
    public GameObject brambleZoneArea;
    public GameObject codeGameArea;
    public GameObject demonGameArea;

    [Header("Info Screnes")]
    public GameObject typeScreen;
    public GameObject munchScreen;
    public GameObject codeScreen;
    public GameObject demonScreen;

    [Header("Triggers")]
    public bool finishTypingGame;
    public bool finishPlantGame;
    public bool finishCodeGame;
    public bool finishDemonGame;
    public bool postIntroDialogue;
    /// <summary>
    /// Only postDemonDialogue has an initializer, but bool fields default to false, so all four
    /// start cleared.
    /// </summary>
    private bool postTypingDialogue, postPlantDialogue, postCodeDialogue, postDemonDialogue = false;


    [Header("GamesCompleted")]
    public bool typingGameDone;
    public bool plantGameDone;
    public bool codeGameDone;
    public bool demonGameDone;

    [Header("Scenes")]
    public Fleece.Jumper introductionDialogue;
    public Fleece.Jumper plantGameIntro;
    public Fleece.Jumper codeGameIntro;
    public Fleece.Jumper hunterGameIntro;
    public Fleece.Jumper outroSceneDialogue;


    [Header("SceneMusic")]
    public AudioSource stageAudio;
    public float audioMaxVolume = 0.5f;
    public float volumeFadeSpeed = 0.1f;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (beginGame == true)
        {
            // Each trigger flag is cleared before its handler runs, so raising a flag once runs
            // its step only once.
            beginGame = false;
            BeginIntroText();
        }

        if (finishTypingGame == true)
        {
            typingGameDone = true;
            finishTypingGame = false;
            TypingGameEnd();
        }

        if (finishPlantGame == true)
        {
            plantGameDone = true;
            finishPlantGame = false;
            PlantGameEnd();
        }

        if (finishCodeGame == true)
        {
            codeGameDone = true;
            finishCodeGame = false;
            CodeGameEnd();
        }

        ///////////////////////////// this section here starts the next minigame after the dialogue has been read

        if (postIntroDialogue == true && dialogueController.setBegin == false && dialogueController.readingDialogue == false)
        {
            // setBegin is checked as well as readingDialogue. The same handler that raises the
            // post flag also raises setBegin, so requiring both to be clear makes the next game
            // wait until the dialogue request has been taken up and read through, not merely until
            // no dialogue is reading.
            postIntroDialogue = false;
            StartCoroutine(TypingGameStart());
        }

        if (postTypingDialogue == true && dialogueController.setBegin == false && dialogueController.readingDialogue == false)
        {
            postTypingDialogue = false;
            StartCoroutine(PlantGameStart());
        }

        if (postPlantDialogue == true && dialogueController.setBegin == false && dialogueController.readingDialogue == false)
        {
            postPlantDialogue = false;
            StartCoroutine(CodeGameStart());
        }

        if (postCodeDialogue == true && dialogueController.setBegin == false && dialogueController.readingDialogue == false)
        {
            postCodeDialogue = false;
            StartCoroutine(DemonGameStart());
        }

        if (postDemonDialogue == true && dialogueController.setBegin == false && dialogueController.readingDialogue == false)
        {
            // After the demon dialogue the flag is only cleared, and no further step starts from
            // here.
            postDemonDialogue = false;
        }

    }

    public void BeginIntroText()
    {
        postIntroDialogue = true;
        timerScript.deactiveTimer = true;
        mainPlayerCamera.enabled = true;
        player.SetActive(true);
        playerControls.enabled = true;
        dialogueController.jumper = introductionDialogue;
        dialogueController.setBegin = true;
    }

    public void TypingGameEnd()
    {
        stageAudio.Play();
        postTypingDialogue = true;
        timerScript.deactiveTimer = true;
        mainPlayerCamera.enabled = true;
        player.SetActive(true);
        playerControls.enabled = true;
        typerArea.SetActive(false);
        typerAreaUI.SetActive(false);
        cameraAnimation.fadeInTrigger = true;
        dialogueController.jumper = plantGameIntro;
        dialogueController.setBegin = true;
        // The cursor is hidden and locked again for first-person control, and each Start coroutine
        // frees it for the minigame's UI.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void PlantGameEnd()
    {
        stageAudio.Play();
        postPlantDialogue = true;
        timerScript.deactiveTimer = true;
        brambleZoneArea.SetActive(false);
        player.SetActive(true);
        playerControls.enabled = true;
        mainPlayerCamera.enabled = true;
        cameraAnimation.fadeInTrigger = true;
        dialogueController.jumper = codeGameIntro;
        dialogueController.setBegin = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void CodeGameEnd()
    {
        stageAudio.Play();
        postCodeDialogue = true;
        timerScript.deactiveTimer = true;
        codeGameArea.SetActive(false);
        playerControls.enabled = true;
        // Unlike the other end handlers, this one moves the player to the stage spawn point and
        // leaves player activation and the camera as they are.
        player.transform.position = playerStageSpawn.transform.position;
        cameraAnimation.fadeInTrigger = true;
        dialogueController.jumper = hunterGameIntro;
        dialogueController.setBegin = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    /// <summary>
    /// The 5-second wait lets the camera fade-out play before controls are disabled and the cursor
    /// is freed for the info screen.
    /// </summary>
    IEnumerator TypingGameStart()
    {
        cameraAnimation.fadeOutTrigger = true;
        StartCoroutine(VolumeFade());
        yield return new WaitForSeconds(5);
        playerControls.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        typeScreen.SetActive(true);

        yield break;
    }

    IEnumerator PlantGameStart()
    {
        cameraAnimation.fadeOutTrigger = true;
        StartCoroutine(VolumeFade());
        yield return new WaitForSeconds(5);
        playerControls.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        munchScreen.SetActive(true);

        yield break;
    }

    IEnumerator CodeGameStart()
    {
        cameraAnimation.fadeOutTrigger = true;
        StartCoroutine(VolumeFade());
        yield return new WaitForSeconds(5);
        playerControls.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        codeScreen.SetActive(true);

        yield break;
    }

    IEnumerator DemonGameStart()
    {
        cameraAnimation.fadeOutTrigger = true;
        StartCoroutine(VolumeFade());
        yield return new WaitForSeconds(5);
        playerControls.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        demonScreen.SetActive(true);

        yield break;
    }

    /// <summary>
    /// Runs alongside a Start coroutine and lowers the volume by volumeFadeSpeed per second, so at
    /// a volume of 0.5 and a speed of 0.1 the fade takes about five seconds. The starting volume is
    /// restored after Stop so that the next Play, at the following game's end, is at the same
    /// level.
    /// </summary>
    IEnumerator VolumeFade()
    {
        float startVolume = stageAudio.volume;
        while(stageAudio.volume > 0)
        {
            stageAudio.volume -= Time.deltaTime * volumeFadeSpeed;
            yield return null;
        }
        stageAudio.Stop();
        stageAudio.volume = startVolume;

        yield break;
    }
}
