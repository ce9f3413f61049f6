using UnityEngine;
using Fleece;

public class ColliderTextActivator : MonoBehaviour
{
    public EscapeDialogueMachine dialogueController;
    public Jumper dialogue;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged Escape_Dialogue carrying EscapeDialogueMachine, or this lookup
        // throws.
        dialogueController = GameObject.FindGameObjectWithTag("Escape_Dialogue").GetComponent<EscapeDialogueMachine>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Basically if we're nearby, an unwritten rule to me says that we can save a variable and call it a day
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The controller reads the jumper and the setBegin flag; destroying this object
            // afterwards keeps the handover to one time.
            dialogueController.jumper = dialogue;
            dialogueController.setBegin = true;

            // Just because we're using the same damn string always
            Destroy(gameObject);
        }
    }
}
