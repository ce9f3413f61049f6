using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keypad for the passcode game. It compares the zero-padded entry with the passcode as text, so
/// only a complete four-digit entry can match. The third correct code ends the game.
/// </summary>
public class PinInterfaceController : MonoBehaviour
{

    //Flow Plugs
    [Header("Flow Plugs")]
    public DefaultDialogueMachine dialogueController;
    public MainCutsceneControllerScript cutsceneControl;
    public GameObject leaveButton;
    public GameObject backgroundObject;
    public GameObject calcInputObject;

    //Internal
    [Header("Internal")]
    public Image stopLight;
    public Sprite[] lightSprites;
    public PasswordGameController passwordAngelChecker;
    public int codesGotten;
    bool winGame;
    bool winGamePart2;

    //Timer Stuff
    public GameObject timerObject;
    private TimerCountDown timerScript;

    //Dialogue
    [Header("Dialogue")]
    public Fleece.Jumper winText;

    private SuperTextMesh display;
    private int digitsEntered;
    private string digits;
    private string digitToDisplay;
    private bool coveringLight;

    // Start is called before the first frame update
    void Start()
    {
        // SuperTextMesh must sit on this same object, because it is the digit display.
        display = GetComponent<SuperTextMesh>();

        //Get the main timer
        timerObject = GameObject.FindGameObjectWithTag("Timer_Almighty");
        timerScript = timerObject.GetComponent<TimerCountDown>();
    }

    // Update is called once per frame
    void Update()
    {
        if (coveringLight == true)
        {
            // Alpha fades by 3 each frame while above 20. From 255 it stops at 18 after 79 frames.
            if (display.color.a > 20)
            {
                display.color.a -= 3;
                display.Rebuild();
            }
        }

        //If the player got a code right
        if (winGame == true && dialogueController.readingDialogue == true)
        {
            // The win has two stages. It first waits for the win dialogue to start reading, then
            // finishes the code game once that dialogue stops.
            winGame = false;
            winGamePart2 = true;
        }

        if (winGamePart2 == true && dialogueController.readingDialogue == false)
        {

            cutsceneControl.finishCodeGame = true;
            backgroundObject.SetActive(false);
            calcInputObject.SetActive(false);

        }
    }

    ///////////////////////////////////////////////////////////////////////////////////
    //////////////////////////////Input Output Functions///////////////////////////////
    ///////////////////////////////////////////////////////////////////////////////////
    //Use a button to pass a number to this function
    public void EnterNumber(string number)
    {
        // A fifth press starts a fresh entry with that digit instead of being rejected.
        if (digitsEntered < 4)
        {
            digits += number;
            digitsEntered++;
        }
        else
        {
            digits = number;
            digitsEntered = 1;
        }

        switch (digitsEntered)
        {
            // Left-pads with zeros so the display always shows four characters. For example,
            // pressing 4 then 2 shows 0042.
            case 0:
                digitToDisplay = "0000";
                break;
            case 1:
                digitToDisplay = "000" + digits;
                break;
            case 2:
                digitToDisplay = "00" + digits;
                break;
            case 3:
                digitToDisplay = "0" + digits;
                break;
            case 4:
                digitToDisplay = digits;
                break;
            default:
                digitToDisplay = digits;
                break;
        }

        display.text = digitToDisplay;
    }

    //Cover the solar light so it isn't as visible
    public void CoverSolar()
    {
        coveringLight = true;
    }
    public void UncoverSolar()
    {
        coveringLight = false;
        // 255 is the full opacity that the fade in Update counts down from.
        display.color.a = 255;
        display.Rebuild();
    }
    //Check against code and clear number
    public void CheckNumber()
    {
        //If the player got the code right
        if (passwordAngelChecker.currentPasscode.ToString() == digitToDisplay)
        {
            //Count code score
            codesGotten++;

            //Advance the Solar Power sprite if player hasn't won
            if (codesGotten < lightSprites.Length)
            {
                // codesGotten indexes the sprite for the new score, so element 0 is the starting
                // state. Past the array's end the sprite stays unchanged.
                stopLight.sprite = lightSprites[codesGotten];
            }

            //Generate and display a new Passcode
            passwordAngelChecker.GenerateNewPasscode();

            //Clear Display Stuff
            digitsEntered = 0;
            // The entry is reset whether right or wrong, so each check starts again from 0000.
            digitToDisplay = "0000";
            display.text = digitToDisplay;
            digits = "";
        }

        //If incorrect, do nothing
        else
        {
            //Clear Display Stuff
            digitsEntered = 0;
            digitToDisplay = "0000";
            display.text = digitToDisplay;
            digits = "";
        }

        //End the game if the player gets all three right
        if (codesGotten == 3)
        {
            // The third correct code starts the win dialogue, hides the leave button and stops the
            // timer. Update then waits for that dialogue to end.
            dialogueController.jumper = winText;
            dialogueController.setBegin = true;
            leaveButton.SetActive(false);
            winGame = true;

            //End Game Timer
            timerScript.deactiveTimer = true;
        }


    }



}
