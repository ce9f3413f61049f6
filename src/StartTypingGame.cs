/*
 * Shows a countdown animation, then after timeToStart seconds enables the typing scripts and
 * focuses the input field.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartTypingGame : MonoBehaviour
{

    public float timeToStart = 2.5f;
    public WordChecker wordCheckScript;
    public EnemyWordChecker enemyWordScript;
    public GameObject countdownAnimation;
    public InputField playerInputField;

    private float timer;
    private bool gameStarted;

    void Start()
    {
        timer = Time.time;
        countdownAnimation.SetActive(true);
    }

    void Update()
    {
        // The flag makes this run only once; with timeToStart at 2.5 and Start at 4.0, it fires on
        // the first frame at or after 6.5.
        if (gameStarted == false && Time.time - timer >= timeToStart)
        {
            gameStarted = true;
            countdownAnimation.SetActive(false);
            wordCheckScript.enabled = true;
            enemyWordScript.enabled = true;
            playerInputField.interactable = true;
            playerInputField.ActivateInputField();
        }
    }
}
