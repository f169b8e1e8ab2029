/*
 * Works the same way as the level exit: a collider in the trigger enables e. Releasing e here
 * loads build index 0 instead of the next scene, returning the game to its first scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalExitBehaviour: MonoBehaviour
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

            GameComplete();

        }
    }

    public void GameComplete()
    {
        // Index 0 is the first scene in the build settings list.
        SceneManager.LoadScene(0);
    }
}
