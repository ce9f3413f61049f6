using UnityEngine;
using UnityEngine.UI;

public class MarbleController : MonoBehaviour
{
    private Rigidbody rb;
    public float speed = 1f;
    public float jumpForce = 10f;
    public bool jump;
    private bool grounded = true;
    public float jumpTimer;
    public float timeTillJump = 2f;

    void Start()
{
    rb = GetComponent<Rigidbody>();
}

void Update()
{
if (Input.GetButtonDown("Jump"))
{
    if(grounded)
    {
    // Set here and consumed in FixedUpdate, so a press read per frame gives exactly one physics
    // push.
    jump = true;
    jumpTimer = Time.time;
    }
}
    // Grounded is restored after timeTillJump seconds from the last jump press, even with no new
    // collision.
    if(Time.time - jumpTimer > timeTillJump)
    {
        grounded = true;
    }

}

void FixedUpdate()
{
    // Cache the Horizontal and Vertical axis.
    float hAxis = Input.GetAxis("Horizontal");
    float vAxis = Input.GetAxis("Vertical");

    // Create a new Vector3, and pass hAxis and vAxis into its x and z axis respectively, then multiply it by your variable speed.
    Vector3 movement = new Vector3(hAxis, 0.0f, vAxis);
    rb.AddForce(movement * speed);
    if (jump)
    {
        // Apply a force to the rigidbody in the Y axis, multiply by jumpForce.
        rb.AddForce(new Vector2(0f, jumpForce));
        jump = false;
    }
}

void OnCollisionEnter(){
    grounded = true;
}
void OnCollisionExit()
{
    grounded = false;
}



}
