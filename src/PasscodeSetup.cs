using UnityEngine;

/// <summary>
/// Starts the passcode game. It places the player at the spawn, shows the cherub only in hard mode,
/// starts the timer and fades in.
/// </summary>
public class PasscodeSetup : MonoBehaviour
{

    public GlobalOptions options;
    public GameObject player;
    public FirstPersonAIO playerControls;
    public GameObject spawnPoint;
    public PostProcessingAnimations postProAnim;
    public GameObject gameInfoUI;
    public TimerCountDown timerScript;
    public GameObject passwordArea;
    public GameObject hardModeCherub;
    bool hard;

    /// <summary>
    /// Both lookups need tagged objects in the scene at start, and each overrides any inspector
    /// value.
    /// </summary>
    void Start()
    {
        //Retrieve Item Options
        options = GameObject.FindGameObjectWithTag("Game_Options").GetComponent<GlobalOptions>();

        //Get the main timer
        timerScript = GameObject.FindGameObjectWithTag("Timer_Almighty").GetComponent<TimerCountDown>();

    }

    void Update()
    {
        
    }

    public void StartGame()
    {
        //Activate the typing area
        passwordArea.SetActive(true);

        //Check to see if Hard Mode is Active
        hard = options.hardMode;

        //Set player to spawn
        player.transform.position = spawnPoint.transform.position;

        //Determine if the Cherub demon should spawn
        if (hard == true)
        {
            // Set both ways so a cherub left active in the scene is hidden on easy.
            hardModeCherub.SetActive(true);
        }
        else
        {
            hardModeCherub.SetActive(false);
        }

        //Activate Timer
        timerScript.activateTimer = true;

        //Fade from black
        postProAnim.fadeInTrigger = true;

        //Deactivate and show the UI Camera
        gameInfoUI.SetActive(false);
        // Controls come on only after the info UI is hidden.
        playerControls.enabled = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
