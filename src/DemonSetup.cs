using UnityEngine;

/// <summary>
/// Moves from the info screen into the demon arena. It turns on the area and player, places the
/// player at the spawn, starts the timer, then hides the main stage.
/// </summary>
public class DemonSetup : MonoBehaviour
{
    public GlobalOptions options;
    public GameObject player;
    public FirstPersonAIO playerControls;
    public GameObject spawnPoint;
    public DemonGameController demonControllerScript;
    public GameObject gameInfoUI;
    public TimerCountDown timerScript;
    public GameObject demonArea;
    public PostProcessingAnimations postProAnim;
    public GameObject mainStage;

    /// <summary>
    /// Needs an object tagged Timer_Almighty carrying TimerCountDown in the scene at start, or this
    /// throws.
    /// </summary>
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
        //Activate the typing area
        demonArea.SetActive(true);

        //Activate the player
        player.SetActive(true);

        //Enable FPS Controller
        playerControls.enabled = true;

        //Set player to spawn
        player.transform.position = spawnPoint.transform.position;

        //Start randomizing the demon's position in his area
        demonControllerScript.SpawnDemon();

        //Activate Timer
        timerScript.activateTimer = true;

        //Activate headbob
        playerControls.useHeadbob = true;

        //Deactivate and show the UI Camera
        gameInfoUI.SetActive(false);
        // A locked, hidden cursor lets mouse movement drive the first-person look.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        //Fade from black
        postProAnim.fadeInTrigger = true;

        //Deactivate Main World
        mainStage.SetActive(false);
    }
}
