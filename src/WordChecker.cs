using UnityEngine;

/// <summary>
/// The player's side of the typing race. It counts each word TyperEnemyScript reports typed and
/// asks for the next; at the words to win it stops both typists and finishes the game. If the
/// enemy typist gets there first, both counts go back to 0 and the race starts again.
/// </summary>
public class WordChecker : MonoBehaviour
{
    [Header("Plugs")]
    public TyperEnemyScript wordGiver;
    public EnemyWordChecker enemyTypist;
    public SuperTextMesh wordCountDisplay;
    public MainCutsceneControllerScript cutsceneControl;

    [Header("Settings")]
    public bool hardMode;
    public int easyWordsToWin = 10;
    public int hardWordsToWin = 20;

    [Header("Internal")]
    public int wordsTyped;

    void Start()
    {
        wordGiver.SelectNewWord();
    }

    void Update()
    {
        int wordsToWin = hardMode ? hardWordsToWin : easyWordsToWin;

        if (wordGiver.typedWord)
        {
            wordsTyped++;
            wordCountDisplay.text = wordsTyped.ToString();
            if (wordsTyped >= wordsToWin)
            {
                // Both typists stop, so the race ends here.
                enabled = false;
                enemyTypist.enabled = false;
                cutsceneControl.finishTypingGame = true;
                return;
            }
            wordGiver.SelectNewWord();
        }

        if (enemyTypist.wordsSpelt >= wordsToWin)
        {
            wordsTyped = 0;
            enemyTypist.wordsSpelt = 0;
            wordCountDisplay.text = "0";
            enemyTypist.vacuumTubes.text = "0";
            wordGiver.SelectNewWord();
        }
    }
}
