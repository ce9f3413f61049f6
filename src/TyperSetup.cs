using UnityEngine;

/// <summary>
/// Swaps the first-person view for the typing area's own UI and camera, passes the difficulty on
/// and starts the timer.
/// </summary>
public class TyperSetup : MonoBehaviour
{
    
    [Header("Parts To Activate")]
    public GameObject typingWorldObject;
    public GameObject typingUIObject;
    [Header("Parts To Deactivate")]
    public GameObject gameInfoUI;
    public GameObject player;
    public FirstPersonAIO playerControls;
    public Camera playerCamera;
    [Header("OptionsStuff")]
    public GlobalOptions options;
    public TimerCountDown timerScript;
    public WordChecker typeGameController;

    /// <summary>
    /// Overrides inspector values, so player must carry FirstPersonAIO.
    /// </summary>
    void Start()
    {
        //Retrieve Item Options
        options = GameObject.FindGameObjectWithTag("Game_Options").GetComponent<GlobalOptions>();

        //Get the main timer
        timerScript = GameObject.FindGameObjectWithTag("Timer_Almighty").GetComponent<TimerCountDown>();

        //Get the FPSControl
        playerControls = player.GetComponent<FirstPersonAIO>();
    }

    void Update()
    {
        
    }

    public void StartGame()
    {
        //Activate the typing area
        typingWorldObject.SetActive(true);

        //Active the typing area's UI camera
        typingUIObject.SetActive(true);

        //Deactivate and show the UI Camera
        gameInfoUI.SetActive(false);

        //Deactivate player controls & camera
        playerControls.enabled = false;
        // The player camera is turned off so it does not render alongside the typing area's
        // camera.
        playerCamera.enabled = false;

        //Pass along option status
        typeGameController.hardMode = options.hardMode;

        //Activate Timer
        timerScript.activateTimer = true;
    }
}
