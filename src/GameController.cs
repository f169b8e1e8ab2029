/*
 * Polls the keyboard every frame: a held Escape quits the application, otherwise a held R reloads
 * the active scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Escape) == true)
        {
            // Application.Quit has no effect when running inside the editor.
            Application.Quit();
        }
        else
        {
            if (Input.GetKey(KeyCode.R) == true)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);

            }
        }
      
        
    }
}
