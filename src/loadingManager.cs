using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives in loadingScene. Whoever loads loadingScene sets sceneName first.
/// </summary>
public class loadingManager : MonoBehaviour
{
    public static string sceneName;

    void Start()
    {
        SceneManager.LoadScene(sceneName);
    }
}
