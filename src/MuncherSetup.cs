using UnityEngine;

/// <summary>
/// Starts the bramble maze and sizes it from the difficulty option.
/// </summary>
public class MuncherSetup : MonoBehaviour
{
    [Header("Plugs")]
    public GlobalOptions options;
    public VenusGameSetup venusGameController;
    public GameObject brambleGameArea;
    public GameObject muncherInfoScreen;
    public GameObject playerObject;
    public TimerCountDown timerScript;
    public Camera playerCamera;
    [Header("Settings")]
    public int easyGameLength;
    public int easyTrapAmount;
    public int hardGameLength;
    public int hardTrapAmount;
    /// <summary>
    /// options is not looked up in Start here, so it must be assigned in the inspector.
    /// </summary>
    bool hard;

    void Start()
    {
        //Get the main timer
        timerScript = GameObject.FindGameObjectWithTag("Timer_Almighty").GetComponent<TimerCountDown>();
    }

    void Update()
    {
        
    }

    public void StartGame()
    {
        //Activate the bramble maze
        brambleGameArea.SetActive(true);

        //Check Difficulty state
        hard = options.hardMode;

        //Acquire game length and traps to spawn
        if (hard)
        {
            // Both values are assigned ahead of setupGame, so they are already in place whenever
            // that flag is acted on.
            venusGameController.numberOfRings = hardGameLength;
            venusGameController.trapDensity = hardTrapAmount;
        }
        else
        {
            venusGameController.numberOfRings = easyGameLength;
            venusGameController.trapDensity = easyTrapAmount;
        }

        //Set up the game
        venusGameController.setupGame = true;

        //Deactivate and show the UI Camera
        muncherInfoScreen.SetActive(false);

        //Activate Timer
        timerScript.activateTimer = true;

        //Deactivate the Player Camera
        playerCamera.enabled = false;
    }
}
