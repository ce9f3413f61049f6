/*
 * Shows a random sprite from the array, then keeps swapping in another random pick (possibly the
 * same one) after a wait drawn anew between minTime and maxTime seconds.
 */
using UnityEngine;

public class HandFlipperScript : MonoBehaviour
{
    public float minTime = 0.1f;
    public float maxTime = 3.5f;

    public Sprite[] sprites;
    SpriteRenderer spriteRend;

    float timer;
    float stopWatch;

    // Start is called before the first frame update
    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        // The integer Range excludes its upper bound, so the index runs from 0 to Length-1.
        spriteRend.sprite = sprites[Random.Range(0, sprites.Length)];
        stopWatch = Random.Range(minTime, maxTime);
        timer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - timer > stopWatch)
        {
            spriteRend.sprite = sprites[Random.Range(0, sprites.Length)];
            stopWatch = Random.Range(minTime, maxTime);
            timer = Time.time;
        }
    }
}
