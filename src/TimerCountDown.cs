using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimerCountDown : MonoBehaviour
{

    [Header("Testing")]
    public bool activateTimer;
    public bool deactiveTimer;
    public bool countingDown;

    [Header("Variables")]
    public int timer = 1200; // 20 minutes
    public float timerFloat = 1200.0f;

    public Animator cherubBaby;
    private SuperTextMesh timerMesh;

    // Start is called before the first frame update
    void Start()
    {
        timerMesh = GetComponent<SuperTextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        // Used to die if the person is dumb
        if (timer <= 0)
        {
            // This check runs every frame, even while paused, and reloads once timer reaches 0.
            SceneManager.LoadScene("DeathScene");
        }

        // This in update is convenient, because otherwise we would need to reference the object from another class

        // set true to play
        if (activateTimer)
        {
            // The flags reset themselves so a toggle starts or pauses the count only once.
            activateTimer = false;
            PlayTimer();
        }

        if (deactiveTimer)
        {
            deactiveTimer = false;
            PauseTimer();
        }

        if (countingDown)
        {
            // Countdown timer
            timerFloat -= Time.deltaTime;
            // The cast truncates, e.g. 1199.7 shows 1199, so timer reads 0 while up to a second of
            // timerFloat remains.
            timer = (int) timerFloat;

            timerMesh.text = timer.ToString();

        }
    }

    public void PlayTimer()
    {
        countingDown = true;
        cherubBaby.SetTrigger("active");
    }

    public void PauseTimer()
    {
        countingDown = false;
        cherubBaby.SetTrigger("inactive");
    }

    public void AddTime(float timeToAdd)
    {
        // Only timerFloat changes here; timer and the display catch up on the next counting frame.
        timerFloat += timeToAdd;
    }
}
