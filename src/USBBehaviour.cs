/*
 * Spawns a door four units below this object when e is released while a collider is inside its
 * trigger, and destroys that door on the next release. Trigger enter and exit set canPlug and the
 * "Active" animator flag. canClose and canOpen are always set opposite and choose which action a
 * press performs. "Turret On" is true while no door exists.
 */
using UnityEngine;

public class USBBehaviour : MonoBehaviour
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
        // Any collider entering sets this, regardless of tag.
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
            // Example: from (6, 2, 0) the door appears at (6, -2, 0).
            doorPosition = transform.position + Vector3.down * 4;
            newDoor = Instantiate(doorRef, doorPosition , Quaternion.identity);
           AudioSource.PlayClipAtPoint(terminalUsed, Camera.main.transform.position);

            // The removal branch is in the else, so one release cannot both spawn and destroy.
            canClose = false;
            canOpen = true;
            GetComponent<Animator>().SetBool("Turret On", false);
        }
        else
        {
            if (canPlug == true && Input.GetKeyUp("e") && canOpen == true)
            {
              

                // A destroyed door also compares equal to null, and then nothing changes.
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
