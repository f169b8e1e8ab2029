/*
 * Loads the next scene in build order when e is released while a collider is inside this object's
 * trigger. Trigger enter and exit toggle canExit and the "Can Exit" animator flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitBehaviour : MonoBehaviour
{
    bool canExit = false;
    public GameObject winText;

    void OnTriggerEnter2D(Collider2D collision)
    {
        canExit = true;
        GetComponent<Animator>().SetBool("Can Exit", true);
       

    }

    void OnTriggerExit2D(Collider2D collision)
    {
        canExit = false;
        GetComponent<Animator>().SetBool("Can Exit", false);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (canExit == true && Input.GetKeyUp("e"))
        {

            LoadNextScene();

        }
    }

    public void LoadNextScene()
    {
        // Example: from build index 2 this loads index 3.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
