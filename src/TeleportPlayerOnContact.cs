/*
 * Moves any object tagged Player that enters this trigger to the fixed world position in location.
 */
using UnityEngine;

public class TeleportPlayerOnContact : MonoBehaviour
{
    //Output
    public Vector3 location;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.position = location;
        }
    }
}
