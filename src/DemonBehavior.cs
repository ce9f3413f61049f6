/*
 * Drives one demon encounter. The demon waits until the mouse-aimed ray from the camera hits a
 * horse-tagged collider, then turns toward the player and walks at them while they can move.
 * Touching the player freezes them and opens the drill-eye minigame with eye health 5 and a random
 * bullet pattern. Update watches the shared DrillController's eyeHealth. When it reaches zero, the
 * demon resets the drill, hides the minigame and frees the player. Two seconds later it asks
 * DemonGameController to spawn the next demon and destroys itself.
 */
using UnityEngine;

public class DemonBehavior : MonoBehaviour
{
    [Header("Objects")]
    public GameObject player;
    public Camera mainCamera;
    public Animator demonAnimation;
    public GameObject drillEyeGameObject;
    public Animator bulletSpawnerAnimator;
    public DrillController drillGameInfo;

    [Header("Control Variables")]
    public float horseSpeed = 10f;
    bool scanningForPlayer = true;
    private bool lookedAt = false;
    private bool enteredGame = false;
    private bool drillingBegin = false;
    private bool deleteTimerOn = false;
    private float deleteTimer;

    // private vars
    private Rigidbody playerBody;
    private FirstPersonAIO FPSplayerControls;
    private DemonGameController gameController;
    private GameObject audioObject;
    private AudioSource demonMusicSource;

    // Start is called before the first frame update
    void Start()
    {
        playerBody = player.GetComponent<Rigidbody>();
        FPSplayerControls = player.GetComponent<FirstPersonAIO>();
        demonAnimation = GetComponent<Animator>();
        gameController = GameObject.FindGameObjectWithTag("Game_Demon_Controller").GetComponent<DemonGameController>();

        // SpawnDemon increments demonDefeatCounter before activating a demon, so from the fourth
        // demon spawned onward the new demon starts in the pain animation.
        if (gameController.demonDefeatCounter > 2)
        {
            demonAnimation.SetTrigger("pain");
        }
        audioObject = GameObject.FindGameObjectWithTag("Game_Demon_Music");
        demonMusicSource = audioObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once the demon is defeated, everything except the final timeout is skipped, so during
        // its two-second exit it neither rescans, chases nor ends the fight again.
        if (deleteTimerOn == false)
        {
            if (scanningForPlayer == true)
            {
                RaycastHit hit;
                Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);

                // The ray follows the mouse, not the screen centre, and only the closest hit
                // counts, so anything in front of the horse blocks detection.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.tag == "Game_Demon_Horse")
                    {
                        lookedAt = true;
                        transform.LookAt(player.transform);
                        demonAnimation.SetTrigger("anger");
                        scanningForPlayer = false;
                        // The music source is found by tag and shared between demons, so pitch 1
                        // and time 0 restart it at normal speed after the pitch change made when a
                        // previous demon was defeated.
                        demonMusicSource.pitch = 1f;
                        demonMusicSource.time = 0;
                    }
                }
            }

            // Chasing stops while the player is frozen, and lookedAt is cleared on contact, so the
            // demon stays still from the minigame onward.
            if (lookedAt == true && FPSplayerControls.playerCanMove == true)
            {
                transform.LookAt(player.transform);
                transform.Translate(Vector3.forward * Time.deltaTime * horseSpeed);
            }

            if (drillingBegin == true && drillGameInfo.eyeHealth <= 0)
            {
                demonMusicSource.pitch = -0.2f;
                drillingBegin = false;
                // The drill is put back at full eye health and at its spawn point here as well, so
                // the next demon's minigame starts fresh.
                drillGameInfo.eyeHealth = 5;
                drillGameInfo.transform.position = drillGameInfo.drillSpawnPoint.transform.position;
                drillEyeGameObject.SetActive(false);
                demonAnimation.SetTrigger("vanish");
                FPSplayerControls.playerCanMove = true;
                FPSplayerControls.enableCameraMovement = true;
                deleteTimerOn = true;
                deleteTimer = Time.time;
            }

        }

        // deleteTimer holds the defeat time. For example, a demon defeated at 12.0 s triggers the
        // next spawn on the first frame after 14.0 s.
        if (deleteTimerOn == true && Time.time - deleteTimer > 2f)
        {
            gameController.SpawnDemon();
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && enteredGame == false)
        {
            FPSplayerControls.playerCanMove = false;
            FPSplayerControls.enableCameraMovement = false;
            lookedAt = false;
            demonAnimation.SetTrigger("idle");
            enteredGame = true;
            drillEyeGameObject.SetActive(true);
            drillGameInfo.eyeHealth = 5;

            // activate random enemy spawner animation pattern here

            switch (Random.Range(0, 4))
            {
                // Random.Range with integer bounds excludes the upper bound, so one of the four
                // patterns is picked with equal chance.
                case 0:
                    bulletSpawnerAnimator.SetTrigger("Pattern1");
                    break;
                case 1:
                    bulletSpawnerAnimator.SetTrigger("Pattern2");
                    break;
                case 2:
                    bulletSpawnerAnimator.SetTrigger("Pattern3");
                    break;
                case 3:
                    bulletSpawnerAnimator.SetTrigger("Pattern4");
                    break;
                default:
                    bulletSpawnerAnimator.SetTrigger("Pattern3");
                    break;
            }

            drillingBegin = true;
        }
    }
}
