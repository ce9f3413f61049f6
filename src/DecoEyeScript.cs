using UnityEngine;

public class DecoEyeScript : MonoBehaviour
{
    [Header("Plugs")]
    GameObject player;

    [Header("Internal Control")]
    public SpriteRenderer eyeSprite;
    public Sprite[] eyeOpen;
    public Sprite[] eyeClosed;

    public float minSpeed = 0.5f;
    public float maxSpeed = 3.1f;

    float speed;
    bool hasHit;

    public bool moving = true;

    Vector3 objOrigin;
    Vector3 targetPosition;



    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        eyeSprite = GetComponent<SpriteRenderer>();

        // This seems to cost a lot of memory, but the changing of sprite might too
        // There is a lot less CPU usage for doing it this way, rather than having 
        // some constant loop for sprites when we haven't even seen the object, etc.
        eyeSprite.sprite = eyeOpen[Random.Range(0, eyeOpen.Length)];

        Color newCol = new Color(1, 1, 1, 1);

        // I figured out how to limitt the colour, waaay oversimple
        newCol = Random.ColorHSV(0, 1, 0, 1, 0.5f, 1);
        eyeSprite.color = newCol;

        // Flips the eye for different variations on the sprite appearance
        eyeSprite.flipX = (Random.Range(0, 10) > 5);

        // Used to return the index to after it jumps around
        objOrigin = transform.position;
        // insideUnitSphere keeps every target within one unit of the spawn point, so the eye never
        // wanders further than that.
        targetPosition = objOrigin + Random.insideUnitSphere;
        speed = Random.Range(minSpeed, maxSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            // player stays null when nothing is tagged "Player", and the eye then simply stops
            // facing anyone.
            transform.LookAt(player.transform);
        }

        if (moving)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

            // We will use the distance to check, since we don't want some convoluted, needlessly high resource count
            float dist = Vector3.Distance(transform.position, targetPosition);
            // MoveTowards lands exactly on the target, so this threshold is always reached.
            if (dist < 0.001f)
            {
                // when it's too close, pick a new random target around the origin
                targetPosition = objOrigin + Random.insideUnitSphere;
                speed = Random.Range(minSpeed, maxSpeed);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player_FauxRay")
        {
            // Both sprite arrays need at least one entry, or these picks fail.
            eyeSprite.sprite = eyeClosed[Random.Range(0, eyeClosed.Length)];
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player_FauxRay")
        {
            eyeSprite.sprite = eyeOpen[Random.Range(0, eyeOpen.Length)];
        }
    }

}
