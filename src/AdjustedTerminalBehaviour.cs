/*
 * Lets a player toggle a door in and out of existence by pressing e while a collider is inside
 * this object's trigger. The first press spawns a copy of doorRef five units below, and the next
 * press destroys it, alternating from then on. Trigger enter and exit set canPlug and the "Active"
 * animator flag. Update reads canPlug together with canClose and canOpen, which every branch sets
 * to opposite values, to decide whether to spawn or remove. "Turret On" is true while no spawned
 * door exists.
 */
using UnityEngine;

public class AdjustedTerminalBehaviour : MonoBehaviour
{
    
    private bool canOpen;
    private bool canClose = true;

    private bool canPlug;
    public AudioClip terminalUsed;
    public GameObject doorRef;
   private GameObject newDoor;

    void Start()
    {
        GetComponent<Animator>().SetBool("Turret On", true);
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider entering sets this; there is no tag check.
        canPlug = true;
        GetComponent<Animator>().SetBool("Active", true);


    }

    void OnTriggerExit2D(Collider2D collision)
    {
        canPlug = false;
        GetComponent<Animator>().SetBool("Active", false);
    }

    // Update is called once per frame
    void Update()
    {
        if (canPlug == true && Input.GetKeyUp("e") && canClose == true)
        {

            // Spawn a new door from the prefab below the terminal
            Vector3 doorPosition;
            // Example: a terminal at (10, 8, 0) places the door at (10, 3, 0).
            doorPosition = transform.position + Vector3.down * 5;
            newDoor = Instantiate(doorRef, doorPosition , Quaternion.identity);
           AudioSource.PlayClipAtPoint(terminalUsed, Camera.main.transform.position);

            // Flipping both flags here cannot cause a same-frame removal, because the removal
            // branch sits in the else and one key release runs only one branch.
            canClose = false;
            canOpen = true;
            GetComponent<Animator>().SetBool("Turret On", false);
        }
        else
        {
            if (canPlug == true && Input.GetKeyUp("e") && canOpen == true)
            {
              

                // Unity's null comparison is also true for a door that was already destroyed, and
                // in that case none of the flags change.
                if (newDoor != null)
                {
                    Destroy(newDoor);
                    AudioSource.PlayClipAtPoint(terminalUsed, Camera.main.transform.position);

                    canClose = true;
                    canOpen = false;
                    GetComponent<Animator>().SetBool("Turret On", true);
                }
            }
        }
    }
}
