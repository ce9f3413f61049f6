/*
 * Plays the drill pickup scene. Entering the trigger stores the player's position, moves them 300
 * units along their local down axis, turns off gravity and movement, and starts the appear
 * animation. A Fire1 or Examine press plays the poof animation. Two seconds later the player is
 * put back and given the drill in one hand, and both the world drill and this component are
 * removed.
 */
using UnityEngine;

public class GetDrill : MonoBehaviour
{
    public GameObject playerDrillItemRightHand;
    public GameObject playerDrillItemLeftHand;
    public GameObject fpsPlayer;
    public Animator drillGetAnimation;
    public GameObject worldDrill;
    public Animator demoDemonAnimator;

    // private vars
    Rigidbody playerBody;
    JumpGravityEffect playerGravity;
    FirstPersonAIO fpsController;
    Vector3 playerCurrentPosition;
    private bool animationPlaying = false;
    private bool startExitTimer = false;
    private float exitTimer;
    public VenusHandController venusHand;

    // Start is called before the first frame update
    void Start()
    {
        playerBody = fpsPlayer.GetComponent<Rigidbody>();
        playerGravity = fpsPlayer.GetComponent<JumpGravityEffect>();
        fpsController = fpsPlayer.GetComponent<FirstPersonAIO>();
    }

    // Update is called once per frame
    void Update()
    {
        if (animationPlaying == true)
        {
            if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Examine"))
            {
                // animationPlaying is never cleared, so each further press restarts the two-second
                // wait.
                drillGetAnimation.SetTrigger("poof");
                exitTimer = Time.time;
                startExitTimer = true;
            }
        }

        if (startExitTimer == true && Time.time - exitTimer > 2f)
        {
            fpsPlayer.transform.position = playerCurrentPosition;
            playerBody.useGravity = true;
            playerGravity.enabled = true;
            fpsController.playerCanMove = true;
            // A VenusHandController health above 3 gives the right-hand drill; anything lower
            // gives the left-hand one.
            if (venusHand.health > 3)
            {
                playerDrillItemRightHand.SetActive(true);
            }
            else
            {
                playerDrillItemLeftHand.SetActive(true);
            }
            // Velocity is zeroed so the player carries no motion into the restored position.
            playerBody.velocity = Vector3.zero;
            Destroy(worldDrill);
            // Destroy takes effect after this frame's Update, so the animator trigger on the next
            // line still runs.
            Destroy(this);
            demoDemonAnimator.SetTrigger("vanish");
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            playerCurrentPosition = fpsPlayer.transform.position;
            fpsPlayer.transform.Translate(0, -300, 0);
            drillGetAnimation.SetTrigger("appear");
            animationPlaying = true;
            playerBody.useGravity = false;
            playerGravity.enabled = false;
            fpsController.playerCanMove = false;

        }
    }

}
