/*
 * Lets the player open a keypad interface by pressing Examine while the examiner collider is
 * inside this trigger; opening frees the cursor and freezes the first-person controller, and
 * CloseKeypad undoes those steps.
 */
using UnityEngine;

public class OpenKeypad : MonoBehaviour
{
    //Open Check
    public bool canOpen;

    //Plugs
    public GameObject LinesBG;
    public GameObject InputInterface;
    public Rigidbody playerbody;
    public FirstPersonAIO fpsController;
    
    void Start()
    {

    }

    void Update()
    {

        if (canOpen == true && Input.GetButtonDown("Examine"))
        {
            LinesBG.SetActive(true);
            InputInterface.SetActive(true);
            fpsController.enabled = false;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            // Zeroes the body's velocity so the player does not keep sliding while the controller
            // is disabled.
            playerbody.velocity = new Vector3(0,0,0);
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

    public void CloseKeypad()
    {
        LinesBG.SetActive(false);
        InputInterface.SetActive(false);
        fpsController.enabled = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

}
