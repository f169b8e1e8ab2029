/*
 * Restarts the level by reloading the active scene whenever any collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HazardBehaviour : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collision)
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

}
