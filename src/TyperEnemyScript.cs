using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a random word from enemyWords and sets typedWord once the player's input matches it
/// exactly.
/// </summary>
public class TyperEnemyScript : MonoBehaviour
{
    //Script Plugs
    [Header("Plugs")]
    public SuperTextMesh stm;
    public TextAsset enemyWords;

    //Internals
    [Header("Internal")]
    public string[] wordList;
    public string word;
    public InputField inputField;
    public bool typedWord;
    


    //Private Variables
    bool constructedList = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Clicking or pressing Escape can take focus off the field, so this puts it back.
        if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown("Fire1"))
        {
            inputField.ActivateInputField();
        }
    }

    public void SelectNewWord()
    {
        //Separate the file into lines.
        if (constructedList == false)
        {
            wordList = enemyWords.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        //Randomly select a word from the list
        word = wordList[Random.Range(0, wordList.Length)];

        //Set the Super Text mesh to the word
        stm.text = word;

        //Clear original boolean
        typedWord = false;

        //Auto select input field at beginning of game
        inputField.ActivateInputField();
    }

    /// <summary>
    /// Input is lowercased before comparing, so only lowercase list words can ever match. While
    /// time is frozen the field is cleared instead, discarding text typed during a pause.
    /// </summary>
    public void CheckWord(string enteredString)
    {
        if (Time.timeScale != 0)
        {
            enteredString = enteredString.ToLower();
            if (word.Contains(enteredString) && enteredString == word)
            {
                inputField.text = "";
                typedWord = true;
            }
        }
        if (Time.timeScale == 0)
        {
            inputField.text = "";
        }
    }
}
