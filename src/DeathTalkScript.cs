using UnityEngine;
using UnityEngine.SceneManagement;
using Fleece;

public class DeathTalkScript : MonoBehaviour
{
    // References
    public Camera mainCamera;
    public GameObject player;
    public FirstPersonAIO playerControls;
    public SuperTextMesh dialogueMesh;
    // Components
    public Jumper deathDialogue;
    // Used for when the player has looked at the dialogue object
    bool scanningForPlayer = true;

    bool talking;
    float timer;

    bool restartGameTimer;

    Animator deathAnim;

    // These ones need a little fallback since we have nest Jump chains
    Drawstring drawstring = new Drawstring();

    public void Begin() { Begin(deathDialogue.passage); }
    public void Begin(Passage passage)
    {
        SetText(drawstring.Begin(passage));
    }

    public void Continue()
    {
        SetText(drawstring.Continue());
    }

    // Start is called before the first frame update
    void Start()
    {
        playerControls = player.GetComponent<FirstPersonAIO>();
        deathAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        // scanningForPlayer is cleared on the first hit, so the camera lock and Begin run only
        // once per scene.
        if (scanningForPlayer && Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.collider.tag == "Death_Angel")
            {
                scanningForPlayer = false;
                // Locks the Player's mouse
                playerControls.enableCameraMovement = false;

                // The camera will then sitck to the object forever
                mainCamera.transform.LookAt(gameObject.transform.position);
                Begin();
            }
        }

        // Used to make sure we have say at least SOMETHING, then close the death boy after a few seconds of silence
        if (talking && !dialogueMesh.reading) 
        {
            talking = false;
            // The silence wait below counts from the moment the current line finished reading.
            timer = Time.time;
        }
        // this is the wait time, as well as some fallback for if talking isn't checked or caught
        if (!talking && !scanningForPlayer && Time.time - timer > 3.0f && !restartGameTimer)
        {
            // Continue runs once per silence: it either sets talking again through SetText or sets
            // restartGameTimer, and both stop this branch.
            Continue();
            return;
        }
        // An empty SetText leaves timer at the last reading stop, which was already over 3 s ago,
        // so the reload comes about 3 s after the text clears.
        if (restartGameTimer && Time.time - timer > 6.0f)
        {
            SceneManager.LoadScene("SampleScene");
        }
    }

    // The single place where we update stuff, in case something changes
    public void SetText(string parsedText)
    {
        // An empty string means the Jump chain has run out; anything else is shown and counts as
        // talking.
        if (parsedText.Length > 0)
        {
            dialogueMesh.text = parsedText;
            talking = true;

            return;
        }

        dialogueMesh.text = "";

        restartGameTimer = true;
        talking = false;
        deathAnim.SetTrigger("awake");
    }
}
