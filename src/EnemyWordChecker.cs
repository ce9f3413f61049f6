using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Computer typist for the typing race. It types one letter of its current word per stroke, resets
/// on a miss, and counts finished words.
/// </summary>
public class EnemyWordChecker : MonoBehaviour
{

    //Plugs
    [Header("Plugs")]
    public SuperTextMesh displayWord;
    public InputField inputField;

    public Animator enemyBoxAnimation;

    public SuperTextMesh vacuumTubes;


    //Text Docs
    [Header("Text Documents")]
    public TextAsset LevelOne;


    //Word Lists
    [Header("Words")]
    public string[] levelOneWords;

    //Internal Trackers
    [Header("InternalControl")]
    public int wordsSpelt;
    public string currentWord;
    public string currentInput;
    private float typerTimer;
    private float typeDelay;
    private int placeInWord;
    // Start is called before the first frame update
    void Start()
    {
        //Store Words
        levelOneWords = LevelOne.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        //Set the first word to spell
        NewEnemyWord();

        //Start timers
        typerTimer = Time.time;
        // Random.value is 0 to 1, so strokes come 1 to 2 seconds apart.
        typeDelay = Random.value + 1;
    }

    // Update is called once per frame
    void Update()
    {
        //Check if the typer can strike
        if (Time.time - typerTimer > typeDelay)
        {
            TypeKey();
        }
    }

    public void TypeKey()
    {
        //Restart the timer
        typerTimer = Time.time;

        //Set the next interval
        typeDelay = Random.value + 1;

        //Decide if typer will go right
        if (Random.value < 0.8f)
        {
            // 80% of strokes add the next letter. The other 20% wipe the attempt back to the start
            // of the word.
            currentInput += currentWord[placeInWord];
            placeInWord++;
        }
        else
        {
            currentInput = "";
            placeInWord = 0;
            enemyBoxAnimation.SetTrigger("incorrect");
        }

        //Display the Word Progress
        inputField.text = currentInput;

        // Checked after every stroke, so the next word is picked in the same call that the last
        // letter lands.
        if (currentInput == currentWord)
        {
            currentInput = "";
            NewEnemyWord();
            placeInWord = 0;
            wordsSpelt++;
            vacuumTubes.text = wordsSpelt.ToString();
            inputField.text = currentInput;
        }
    }

    public void NewEnemyWord()
    {
        //Choose a random word to spell
        currentWord = levelOneWords[Random.Range(0, levelOneWords.Length)];
        //Display the word.
        displayWord.text = currentWord;
    }
}
