/*
 * Moves the 2D drill in the eye minigame and damages the eye. Update handles recovery, rotation
 * and drilling, FixedUpdate moves the drill along its own up axis, and the trigger callbacks react
 * to bullets and to the eye. eyeHealth and drillSpawnPoint are public so DemonBehavior can reset
 * them and can tell when the eye has been drilled down to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrillController : MonoBehaviour
{
    public float rotationSpeed = 200f;
    public float movementSpeed = 150f;
    float defaultSpeed;
    public GameObject drillObject;
    public GameObject drillSpawnPoint;
    public float recoveryTime = 2;
    public GameObject drillAlert;

    // private vars
    Rigidbody2D rb;
    Image drillImage;
    bool hurt = false;
    float hurtTimer;
    public float eyeHealth = 10;
    public GameObject bloodSpawnPoint;
    public GameObject bloodParticle;
    public Animator eyeAnim;
    public bool canHurtEye = false;
    int bloodSpawner;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        drillImage = drillObject.GetComponent<Image>();
        // defaultSpeed records the starting speed so that recovery can undo the one-third slowdown
        // caused by a bullet hit.
        defaultSpeed = movementSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (hurt == true && Time.time - hurtTimer >= recoveryTime)
        {
            drillImage.color = new Color(1, 1, 1, 1);
            hurt = false;
            movementSpeed = defaultSpeed;
        }

        if (Input.GetButton("Horizontal"))
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                // Positive horizontal input rotates clockwise (negative z) and negative input
                // rotates anticlockwise, at rotationSpeed degrees per second.
                transform.Rotate(0f, 0f, Time.deltaTime * -rotationSpeed);
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                transform.Rotate(0f, 0f, Time.deltaTime * rotationSpeed);
            }
        }

        if (Input.GetButton("Fire1") && hurt == false)
        {
            // While firing, the drill sprite jitters each frame to a random point within 3 units
            // of the body.
            drillObject.transform.position = Random.insideUnitSphere * 3f + transform.position;

            if (canHurtEye == true)
            {
                eyeAnim.SetTrigger("getDrilled");
                // Health drops by elapsed time, so an eyeHealth of 5 takes five seconds of
                // continuous drilling on the eye.
                eyeHealth -= Time.deltaTime;
                bloodSpawner += 1;
                // A blood particle spawns on counts 11 through 16, and the counter resets at 16,
                // so 6 of every 16 drilling frames emit one. Each particle is destroyed after 3 s.
                if (bloodSpawner > 10)
                {
                    Destroy(Instantiate(bloodParticle, bloodSpawnPoint.transform.position + Random.insideUnitSphere * 50, Random.rotation, bloodSpawnPoint.transform), 3f);
                    if (bloodSpawner > 15)
                    {
                        bloodSpawner = 0;
                    }
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (Input.GetButton("Vertical"))
        {
            if (Input.GetAxis("Vertical") > 0)
            {
                transform.Translate(Vector3.up * Time.deltaTime * movementSpeed);
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                transform.Translate(-Vector3.up * Time.deltaTime * movementSpeed);
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // horse attacks

        if (col.gameObject.tag == "Game_Demon_Bullet")
        {
            Destroy(col.gameObject);

            // The hurt check stops repeated hits from stacking the slowdown: a speed of 150 drops
            // to 50 once and does not fall to about 16.7 on a second hit.
            if (hurt == false)
            {
                movementSpeed = movementSpeed / 3;
                drillImage.color = new Color(1, 1, 1, 0.5f);
                hurt = true;
                hurtTimer = Time.time;
                transform.position = drillSpawnPoint.transform.position;
            }
        }

        // demon attacks

        if (col.gameObject.tag == "Game_Demon_Eye")
        {
            drillImage.color = new Color(1, 0, 0, 1);
            canHurtEye = true;
            drillAlert.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Game_Demon_Eye")
        {
            canHurtEye = false;
            drillAlert.SetActive(false);
            // While the drill is hurt, leaving the eye keeps the half-transparent tint, and the
            // recovery step restores white later.
            if (hurt == false)
            {
                drillImage.color = new Color(1, 1, 1, 1);
            }
        }
    }


}
