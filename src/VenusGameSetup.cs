using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the bramble maze when setupGame is set: numberOfRings rings along the maze, each with
/// trapDensity traps at random spots on it. Passing every ring finishes the plant game.
/// </summary>
public class VenusGameSetup : MonoBehaviour
{
    [Header("Plugs")]
    public GameObject ringPrefab;
    public GameObject trapPrefab;
    public MainCutsceneControllerScript cutsceneControl;

    [Header("Settings")]
    public int numberOfRings;
    public int trapDensity;
    public bool setupGame;
    public float ringSpacing = 20f;
    public float ringRadius = 5f;

    [Header("Internal")]
    public List<GameObject> ringsPassed = new List<GameObject>();

    void Update()
    {
        // One-shot flag, cleared so the maze is built once per request.
        if (setupGame)
        {
            setupGame = false;
            BuildMaze();
        }
    }

    void BuildMaze()
    {
        ringsPassed.Clear();
        for (int i = 0; i < numberOfRings; i++)
        {
            Vector3 ringPosition = transform.position + transform.forward * ringSpacing * (i + 1);
            GameObject ring = Instantiate(ringPrefab, ringPosition, transform.rotation, transform);

            for (int j = 0; j < trapDensity; j++)
            {
                // A random spot on the ring's edge.
                Quaternion spot = transform.rotation * Quaternion.Euler(0, 0, Random.Range(0f, 360f));
                Instantiate(trapPrefab, ringPosition + spot * Vector3.up * ringRadius, spot, ring.transform);
            }
        }
    }

    public void PassRing(GameObject ring)
    {
        // Each ring counts once, however often it is touched.
        if (ringsPassed.Contains(ring))
        {
            return;
        }
        ringsPassed.Add(ring);
        if (ringsPassed.Count >= numberOfRings)
        {
            cutsceneControl.finishPlantGame = true;
        }
    }
}
