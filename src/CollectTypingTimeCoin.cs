/*
 * Short-lived pickup: it destroys itself after a random 2.5 to 4.5 seconds, unless CollectCoin
 * first adds 60 to the tagged timer and plays the coin sound.
 */
using UnityEngine;

public class CollectTypingTimeCoin : MonoBehaviour
{
    public GameObject timerObject;
    private TimerCountDown timerScript;
    public GameObject coinNoiseObj;
    private AudioSource coinGetNoise;

    private float vanishTimer;
    private float timeToVanish;

    void Start()
    {
        timerObject = GameObject.FindGameObjectWithTag("Timer_Almighty");
        timerScript = timerObject.GetComponent<TimerCountDown>();
        coinNoiseObj = GameObject.FindGameObjectWithTag("CoinSound");
        coinGetNoise = coinNoiseObj.GetComponent<AudioSource>();
        vanishTimer = Time.time;
        timeToVanish = Random.Range(2.5f, 4.5f);
    }

    /// <summary>
    /// Compares the time elapsed since Start with the rolled lifetime; for example, a coin spawned
    /// at 10.0 that rolled 3.2 is removed on the first frame after 13.2.
    /// </summary>
    void Update()
    {
        //Destroy if not picked up in time
        if (Time.time - vanishTimer > timeToVanish)
        {
            Destroy(this.gameObject);
        }
    }

    public void CollectCoin()
    {
        timerScript.AddTime(60);
        coinGetNoise.Play();
        Destroy(this.gameObject);
    }
}
