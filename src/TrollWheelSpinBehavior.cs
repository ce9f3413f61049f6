/*
 * While the examiner collider is inside this trigger, pressing Examine fires the spin animation
 * trigger and shows the leaving text; after the examiner leaves the trigger, presses do nothing.
 */
using UnityEngine;

public class TrollWheelSpinBehavior : MonoBehaviour
{
    public GameObject leavingTextObject;
    Animator spinAnim;
    bool canOpen;

    void Start()
    {
        spinAnim = GetComponent<Animator>();
    }

    void Update()
    {
        if (canOpen == true && Input.GetButtonDown("Examine"))
        {
            spinAnim.SetTrigger("spin");
            leavingTextObject.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player_Examiner")
        {
            canOpen = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player_Examiner")
        {
            canOpen = false;
        }
    }

}
