using UnityEngine;

/// <summary>
/// The player's piece in the bramble maze: traps cost health, and each ring it goes through is
/// counted with VenusGameSetup.
/// </summary>
public class VenusHandController : MonoBehaviour
{
    [Header("Plugs")]
    public VenusGameSetup gameSetup;

    [Header("Status")]
    public int health = 5;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Game_Venus_Trap")
        {
            health -= 1;
        }
        else if (other.tag == "Game_Venus_Ring")
        {
            gameSetup.PassRing(other.gameObject);
        }
    }
}
