using UnityEngine;

/// <summary>
/// Makes jumps fall faster than they rise: while the body falls, extra gravity pulls it down.
/// </summary>
public class JumpGravityEffect : MonoBehaviour
{
    [Header("Settings")]
    public float fallMultiplier = 2.5f;

    Rigidbody body;

    void Start()
    {
        body = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Gravity already pulls once, so only the extra part is added.
        if (body.velocity.y < 0)
        {
            body.AddForce(Physics.gravity * (fallMultiplier - 1), ForceMode.Acceleration);
        }
    }
}
