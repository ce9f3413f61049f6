/*
 * Does the same timed random swapping as the hand sprites, but with whole materials on this
 * object's Renderer, each wait drawn anew between minTime and maxTime seconds.
 */
using UnityEngine;

public class MaterialRandomizerScript : MonoBehaviour
{
    public float minTime = 0.1f;
    public float maxTime = 3.5f;

    public Material[] materials;
    Renderer subjectMaterial;

    float timer;
    float stopWatch;

    // Start is called before the first frame update
    void Start()
    {
        subjectMaterial = GetComponent<Renderer>();
        subjectMaterial.material = materials[Random.Range(0, materials.Length)];
        stopWatch = Random.Range(minTime, maxTime);
        timer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // timer holds the time of the last swap, so with the defaults a swap happens 0.1 to 3.5
        // seconds after the previous one.
        if (Time.time - timer > stopWatch)
        {
            subjectMaterial.material = materials[Random.Range(0, materials.Length)];
            stopWatch = Random.Range(minTime, maxTime);
            timer = Time.time;
        }
    }
}
