/*
 * Holds the current passcode and shows it in a UI panel for three seconds after the examiner
 * presses Examine inside this trigger; GenerateNewPasscode replaces the code and its displayed
 * text.
 */
using UnityEngine;

public class PasswordGameController : MonoBehaviour
{
    public int currentPasscode;
    private bool showingPasscode;
    private float poofTimer;

    public GameObject cryingAngelUI;
    public GameObject uiBG;
    public SuperTextMesh numberMesh;

    void Start()
    {
        //Generate First Code
        GenerateNewPasscode();
    }

    void Update()
    {
        //Only enable the interface if seen recently
        if (showingPasscode == true)
        {
            if (Time.time - poofTimer > 3)
            {
                cryingAngelUI.SetActive(false);
                showingPasscode = false;
                uiBG.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Unity's integer Random.Range excludes the upper bound, so codes run from 1001 to 9998 and
    /// always have four digits.
    /// </summary>
    public void GenerateNewPasscode()
    {
        //Generate New Code
        currentPasscode = Random.Range(1001, 9999);
        //Store in Display Format
        numberMesh.text = "<j>" + currentPasscode.ToString();
    }





    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player_Examiner" && Input.GetButtonDown("Examine"))
        {
            cryingAngelUI.SetActive(true);
            uiBG.SetActive(true);
            showingPasscode = true;
            // Each new press restarts the three-second window.
            poofTimer = Time.time;
        }


    }

}
