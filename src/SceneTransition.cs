using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton that fades out and loads another scene.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    private static SceneTransition s_instance = null;
    public static SceneTransition instance
    {
        get
        {
            if (s_instance == null)
            {
                // Made on first use and kept across scene loads, like GameManager.
                GameObject transition = new GameObject("SceneTransition");
                s_instance = transition.AddComponent<SceneTransition>();
                DontDestroyOnLoad(transition);
            }

            return s_instance;
        }
    }

    public void FadeToScene(int buildIndex, float duration)
    {
        StartCoroutine(Fade(buildIndex, duration));
    }

    private IEnumerator Fade(int buildIndex, float duration)
    {
        // The scene is loaded once the fade's duration has passed.
        yield return new WaitForSeconds(duration);
        SceneManager.LoadScene(buildIndex);
    }
}
