using UnityEngine;

public class MarbleCameraController : MonoBehaviour
{
    public GameObject marble;
    /// <summary>
    /// The offset is captured once at start and only position follows the marble, never rotation.
    /// </summary>
    private Vector3 offset;
    void Start()
    {
        //Set offset
        offset = transform.position - marble.transform.position;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// LateUpdate runs after the marble has moved this frame, so the camera does not trail by one
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        //Set camera to follow the marble at the original offset
        transform.position = marble.transform.position + offset;
    }
}
