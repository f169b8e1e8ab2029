/*
 * Reloads the active scene when a "Player" collider is in this trigger while canSee is set. The
 * callbacks track this through seePlayer and canSee. An "obstacle" entering clears canSee and one
 * leaving restores it, and FixedUpdate checks both flags each physics step. canSee is also
 * mirrored into the "Active" animator flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PatrolBehaviour : MonoBehaviour
{

    bool seePlayer = false;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Obstacles are checked first; colliders with other tags change nothing.
        if (collision.gameObject.tag == "obstacle")
        {
            canSee = false;
        }
        else
        {
            if (collision.gameObject.tag == "Player")
            {
                seePlayer = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "obstacle")
        {
            canSee = true;
        }
        else
        {
            if (collision.gameObject.tag == "Player")
            {
                seePlayer = false;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().SetBool("Active", true);
    }

    void FixedUpdate()
    {
        if (seePlayer == true && canSee == true)
        {
            // The reload is requested before the animator flags below are updated in the same
            // step.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if (canSee == true)
        {
            GetComponent<Animator>().SetBool("Active", true);
        }
        if (canSee == false)
        {
            GetComponent<Animator>().SetBool("Active", false);
        }
    }

    /// <summary>
    /// canSee starts true, so the watcher is active until an obstacle enters.
    /// </summary>
    private bool canSee = true;
}
