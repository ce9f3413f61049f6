/*
 * World pickup that, on contact with the Player, adds 60 to the tagged timer, plays the coin sound
 * and destroys itself; Start looks up the timer and the sound by tag.
 */
using UnityEngine;

public class OverworldCoinScript : MonoBehaviour
{
    //Plugs
    public GameObject timerObject;
    private TimerCountDown timerScript;
    public GameObject coinNoiseObj;
    private AudioSource coinGetNoise;

    void Start()
    {
        timerObject = GameObject.FindGameObjectWithTag("Timer_Almighty");
        timerScript = timerObject.GetComponent<TimerCountDown>();
        coinNoiseObj = GameObject.FindGameObjectWithTag("CoinSound");
        coinGetNoise = coinNoiseObj.GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            timerScript.AddTime(60);
            coinGetNoise.Play();
            Destroy(this.gameObject);
        }
    }
}
