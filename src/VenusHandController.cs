using UnityEngine;

/// <summary>
/// The player's piece in the bramble maze: it moves on along the maze by itself while Horizontal and
/// Vertical steer it across; traps cost health, and each ring it goes through is counted with
/// VenusGameSetup.
/// </summary>
public class VenusHandController : MonoBehaviour
{
    [Header("Plugs")]
    public VenusGameSetup gameSetup;

    [Header("Settings")]
    public float forwardSpeed = 5f;
    public float steerSpeed = 5f;

    [Header("Status")]
    public int health = 5;

    void Update()
    {
        // Moves on along the maze by itself; the axes steer it sideways and up and down.
        float hAxis = Input.GetAxis("Horizontal");
        float vAxis = Input.GetAxis("Vertical");
        transform.Translate(new Vector3(hAxis * steerSpeed, vAxis * steerSpeed, forwardSpeed) * Time.deltaTime);
    }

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
