using UnityEngine;

public class MusicController : MonoBehaviour
{
    private static MusicController instance;
    public static MusicController Instance => instance;

    /// <summary>
    /// Keeps one music object across scene loads so playback is not restarted by each level.
    /// </summary>
    void Awake()
    {
        // If an instance already exists and it's not this one, destroy this GameObject
        if (instance != null && instance != this)
        {
            // A copy placed in a later scene destroys itself, leaving the first one playing.
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
