using UnityEngine;

public class KeyNoise : MonoBehaviour
{
    public AudioSource keyAudio;
    // Start is called before the first frame update
    void Start()
    {
        keyAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Any key plays a click at a random pitch from 0.5 to 2. It stays silent while time is
        // frozen.
        if (Input.anyKeyDown && Time.timeScale != 0)
        {
            keyAudio.pitch = Random.Range(.5f, 2f);
            keyAudio.Play();
        }
    }
}
