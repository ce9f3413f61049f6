using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks defeated demons and activates hidden ones from the demons array at random, without
/// repeats. When demonsToKill is reached it opens the exit.
/// </summary>
public class DemonGameController : MonoBehaviour
{
    public int demonDefeatCounter;
    public GameObject[] demons;
    public GameObject exitHall;
    public GameObject blockedDoor;
    public int demonsToKill = 6;
    int demonSelection;
    public SuperTextMesh runText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnDemon()
    {
        // The message is skipped on the very first spawn (counter 0) and once the kill target is
        // reached.
        if (demonDefeatCounter < demonsToKill && demonDefeatCounter > 0)
        {
            runText.text = "<w>It ran away!";
        }

        if (demons.Length != 0)
        {
            // The counter also goes up on the first call, before any kill, so it counts spawns,
            // including the first one.
            demonDefeatCounter += 1;

            //choose a random demon from the array and activate it, then delete it from the array for next time
            demonSelection = Random.Range(0, demons.Length);
            demons[demonSelection].SetActive(true);
            List<GameObject> lg = new List<GameObject>(demons); // convert to list for removeat
            lg.RemoveAt(demonSelection);
            demons = lg.ToArray();
        }
        else
        {
            Debug.Log("Out Of Demons");
        }

        // With the default of 6, the exit opens on the sixth call; calls after the array is empty
        // don't increase the counter.
        if (demonsToKill <= demonDefeatCounter)
        {
            exitHall.SetActive(true);
            blockedDoor.SetActive(false);
        }

    }
}
