/*
 * Toggles a door with e while a collider is inside this object's trigger: the first press spawns
 * doorRef below and to the right, turned a quarter turn, and the next press destroys it. Trigger
 * enter and exit set canPlug and the "Active" animator flag. Update uses canClose and canOpen,
 * always set opposite, to pick spawn or removal, and "Turret On" shows no door exists.
 */
using UnityEngine;

public class TerminalBehaviour : MonoBehaviour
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
        canPlug = true;
        GetComponent<Animator>().SetBool("Active", true);


    }

    void OnTriggerExit2D(Collider2D collision)
    {
        canPlug = false;

        GetComponent<Animator>().SetBool("Active", false);
    }

    void Update()
    {
        if (canPlug == true && Input.GetKeyUp("e") && canClose == true)
        {

            // Spawn a new door from the prefab below and to the right of the terminal, rotated upright
            Vector3 doorPosition;
            // Example: a terminal at (0, 0, 0) places the door at (2.5, -3, 0).
            doorPosition = transform.position + Vector3.down * 3 + Vector3.right * 2.5f;
            // A 90 degree rotation about z turns the prefab a quarter turn counterclockwise.
            newDoor = Instantiate(doorRef, doorPosition, Quaternion.Euler(0f,0f,90f));
            AudioSource.PlayClipAtPoint(terminalUsed, Camera.main.transform.position);

            // Because removal is in the else branch, these new flag values cannot trigger a
            // destroy in the same frame.
            canClose = false;
            canOpen = true;
            GetComponent<Animator>().SetBool("Turret On", false);
        }
        else
        {
            if (canPlug == true && Input.GetKeyUp("e") && canOpen == true)
            {


                // A door already destroyed also compares equal to null, leaving all flags
                // unchanged.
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
