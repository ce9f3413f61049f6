using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Sends the agent between random objects tagged Game_Password_Destination and picks a new one on
/// reaching the current one.
/// </summary>
public class PasswordAngelNav : MonoBehaviour
{
    //Nav Mesh Agent Reference
    private NavMeshAgent agent;

    //Destinations
    public GameObject[] destinations;
    public GameObject currentDestination;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        destinations = GameObject.FindGameObjectsWithTag("Game_Password_Destination");
        currentDestination = destinations[Random.Range(0, destinations.Length)];
        agent.SetDestination(currentDestination.transform.position);
    }

    void Update()
    {
        
    }



    //Send the Angel to new destinations
    void OnTriggerEnter(Collider other)
    {
        // Keeps re-rolling until the pick differs from the destination just reached; a lone
        // destination stays picked.
        while (other.gameObject == currentDestination && destinations.Length > 1)
        {
            currentDestination = destinations[Random.Range(0, destinations.Length)];
            agent.SetDestination(currentDestination.transform.position);
        }
    }





}
