using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Activates a random subset of objectList with no repeats: 3 in hard mode and 6 otherwise by
/// default. The count must not exceed the array length, or Random.Range(0, 0) returns 0 and
/// indexing an empty array throws.
/// </summary>
public class ActivateXObjectsScript : MonoBehaviour
{
    public GameObject[] objectList;
    GameObject optionObject;
    int iteratorNumber = 1;
    public int easyNumber = 6;
    public int hardNumber = 3;
    GlobalOptions optionScript;


    void Start()
    {
        optionObject = GameObject.FindGameObjectWithTag("Game_Options");
        optionScript = optionObject.GetComponent<GlobalOptions>();

        if (optionScript.hardMode == true) { iteratorNumber = hardNumber; }
        else { iteratorNumber = easyNumber; }

        for (int i = 0; i < iteratorNumber; i++)
        {
            //random
            int randomNum = UnityEngine.Random.Range(0, objectList.Length);

            //set array to activation and then delete the object from the array (no repeat prizes obviously)

            GameObject g = objectList[randomNum];

            List<GameObject> lg = new List<GameObject>(objectList); // convert to list for removeat

            g.SetActive(true);

            // Removing the chosen entry keeps it from being picked again in later passes.
            lg.RemoveAt(randomNum);

            objectList = lg.ToArray();

        }
        
    }

    void Update()
    {
        
    }
}
