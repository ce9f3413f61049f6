/*
 * Trigger volume that, when the Player enters, sets either followPlayer or resetPath on every
 * cherub in its array, depending on the activate flag chosen in the Inspector.
 */
using UnityEngine;

public class CherubActivator : MonoBehaviour
{
    //Activator
    public bool activate;
    public CherubimScript[] cherubs;
    

    void Start()
    {
        
    }

    void Update()
    {
        
    }


    public void ActivateCherubs()
    {
        for (int i = 0; i < cherubs.Length; i++)
        {
            cherubs[i].followPlayer = true;
        }
    }
    public void PauseCherubs()
    {
        for (int i = 0; i < cherubs.Length; i++)
        {
            cherubs[i].resetPath = true;
        }
    }

    /// <summary>
    /// Each entry applies the flag again, and nothing here clears followPlayer or resetPath
    /// afterward.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (activate == true)
            {
                ActivateCherubs();
            }
            else
            {
                PauseCherubs();
            }
            
        }

    }
}
