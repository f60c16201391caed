/*
 * Button handlers for the pause screen. Pausing freezes game time and shows the screen, and
 * resuming hides the screen and restores normal speed. Restart and main menu also restore normal
 * speed, then load a scene directly without the loading scene. Each handler raises UISound's
 * button sound flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pauseGame : MonoBehaviour
{
    public GameObject pauseScreen;

    void Start()
    {
        
    }

 
    void Update()
    {
        
    }

    public void OnPauseDown()
    {
        Time.timeScale = 0f;
        pauseScreen.SetActive(true);

        UISound.playButtonSound = true;
    }

    public void OnResumeDown()
    {
        pauseScreen.SetActive(false);
        Time.timeScale = 1f;

        UISound.playButtonSound = true;
    }

    public void OnRestartDown()
    {
        // timeScale is global and survives a scene load, so it is reset first; otherwise the
        // reloaded scene would start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        UISound.playButtonSound = true;
    }

    public void OnMainMenuDown()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");

        UISound.playButtonSound = true;
    }

}
