/*
 * Drives a NavMesh agent that can chase a player object or be sent back to a fixed spot. Touching
 * the player shows two scare objects for three seconds, asks for a new passcode and moves the
 * player to its spawn point.
 */
using UnityEngine;
using UnityEngine.AI;

public class CherubimScript : MonoBehaviour
{
    private NavMeshAgent agent;
    public bool followPlayer;
    public bool resetPath;
    public GameObject playerToFollow;
    public Transform playerSpawnPoint;
    public Transform spotToReturnTo;
    public PasswordGameController passwordController;
    public GameObject spookBaby;
public GameObject spookBG;
bool spookActivated;
float spookTimer;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        // Hiding waits three seconds from the touch; a touch at 10s hides them on the first frame
        // after 13s.
        if(spookActivated && Time.time - spookTimer > 3f)
        {
            spookActivated = false;
            spookBaby.SetActive(false);
            spookBG.SetActive(false);
        }
        if(followPlayer)
        {
agent.SetDestination(playerToFollow.transform.position);        }
        if(resetPath)
        {
            // Setting resetPath also stops chasing and warps the agent home on the next frame.
            resetPath = false;
            followPlayer = false;
            agent.ResetPath();
            transform.position = spotToReturnTo.position;
            agent.Warp(spotToReturnTo.position);
        }
    }

        void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            spookBaby.SetActive(true);
            spookBG.SetActive(true);
            spookActivated = true;
            spookTimer = Time.time;
            passwordController.GenerateNewPasscode();
            playerToFollow.transform.position = playerSpawnPoint.transform.position;
        }

    }
}
