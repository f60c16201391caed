/*
 * Ends a level and shows the score menu. Each frame, Update checks for a win (the shooting
 * script's enemyKilled equal to totalEnemy) or for the player's death outside the Survival scene,
 * and for death inside it. The first match fills the kill, headshot, coin and play time texts,
 * shows an ad, opens the score menu and freezes game time. The public button handlers unfreeze
 * time, raise a UISound flag, and load the loading scene after setting loadingManager.sceneName.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class goNextLevel : MonoBehaviour
{
    public GameObject scoreMenu;



    [Space(30)]

    public Text totalEnemyKilled;
    public Text totalHeadShots;
    public Text totalPlayTime;
    public Text coinCount;

    /// <summary>
    /// Makes the score screen build only once. Update keeps running at timeScale 0, so without this
    /// flag the screen would be rebuilt every frame.
    /// </summary>
    bool displayScore;

    shootingScript shootScript;


    [Space(30)]
    public float startTime;
    public float endTime;
    public float totalTime;


    [Space(30)]

    public Image mainHeader;
    public Sprite levelComplete;
    public Sprite levelFailed;


    [Space(15)]
    public GameObject mainMenuButton;
    public GameObject restartButton;

    public GameObject playButton;

    void Start()
    {
        shootScript = GetComponent<shootingScript>();

        // Time.time is scaled game time, so time spent paused at timeScale 0 adds nothing to the
        // play time.
        startTime = Time.time;
    }

    void Update()
    {
        // The win check runs first, so a last kill and a death in the same frame count as a win.
        // In Survival both of these checks are skipped.
        if (GetComponent<shootingScript>().enemyKilled == GetComponent<shootingScript>().totalEnemy
            && SceneManager.GetActiveScene().name != "Survival")
        {

            if (!displayScore)
            {
                displayScore = true;

                UISound.playWinnerSound = true;

                mainHeader.sprite = levelComplete;

                restartButton.SetActive(false);
                mainMenuButton.SetActive(false);
                playButton.SetActive(true);

                endTime = Time.time;
                totalTime = endTime - startTime;


                // Example: totalTime 3725.4 gives hours 1, minutes floor(125.4 / 60) = 2 and
                // seconds 5, shown as 01:02:05.
                string hours = Mathf.Floor((totalTime % 216000) / 3600).ToString("00");
                string minutes = Mathf.Floor((totalTime % 3600) / 60).ToString("00");
                string seconds = Mathf.Floor(totalTime % 60).ToString("00");

                totalEnemyKilled.text = shootScript.enemyKilled.ToString();
                totalHeadShots.text = shootScript.headShotCount.ToString();
                coinCount.text = shootScript.coinCount.ToString();
                totalPlayTime.text = hours + ":" + minutes + ":" + seconds;

                cacheAds.showAds();

                scoreMenu.SetActive(true);
                // This freezes the level behind the menu. Every button handler sets timeScale back
                // to 1 before loading, because timeScale carries over into the next scene.
                Time.timeScale = 0f;
            }

        }
        else if (GetComponent<playerHealth>().currentHealth <= 0f
            && SceneManager.GetActiveScene().name != "Survival")
        {

            if (!displayScore)
            {
                displayScore = true;

                UISound.playGameOverSound = true;

                mainHeader.sprite = levelFailed;

                playButton.SetActive(false);
                restartButton.SetActive(true);
                mainMenuButton.SetActive(true);

                endTime = Time.time;
                totalTime = endTime - startTime;


                string hours = Mathf.Floor((totalTime % 216000) / 3600).ToString("00");
                string minutes = Mathf.Floor((totalTime % 3600) / 60).ToString("00");
                string seconds = Mathf.Floor(totalTime % 60).ToString("00");

                totalEnemyKilled.text = shootScript.enemyKilled.ToString();
                totalHeadShots.text = shootScript.headShotCount.ToString();
                coinCount.text = shootScript.coinCount.ToString();
                totalPlayTime.text = hours + ":" + minutes + ":" + seconds;
               
                cacheAds.showAds();

                scoreMenu.SetActive(true);
                Time.timeScale = 0f;
            }

        }
        else if (GetComponent<playerHealth>().currentHealth <= 0f)
        {
            // This branch is reached only in Survival, because the branches above already handle a
            // dead player in other scenes. It leaves the header, buttons and sounds unchanged.
            if (SceneManager.GetActiveScene().name == "Survival")
            {
                if (!displayScore)
                {
                    displayScore = true;

                    endTime = Time.time;
                    totalTime = endTime - startTime;


                    string hours = Mathf.Floor((totalTime % 216000) / 3600).ToString("00");
                    string minutes = Mathf.Floor((totalTime % 3600) / 60).ToString("00");
                    string seconds = Mathf.Floor(totalTime % 60).ToString("00");

                    totalEnemyKilled.text = shootScript.enemyKilled.ToString();
                    totalHeadShots.text = shootScript.headShotCount.ToString();
                    coinCount.text = shootScript.coinCount.ToString();
                    totalPlayTime.text = hours + ":" + minutes + ":" + seconds;

                    cacheAds.showAds();

                    scoreMenu.SetActive(true);
                    Time.timeScale = 0f;
                }
            }
        }
    }


    public void sendNext()
    {
        Time.timeScale = 1f;

        UISound.playButtonSound = true;

        // The unlock advances only when the finished level is the newest unlocked one and the
        // count is below 9, so 9 is the limit. Example: finishing level 3 with unlockedLevel 3
        // saves 4, while replaying level 2 changes nothing.
        if (menuScript.currentLevel == PlayerPrefs.GetInt("unlockedLevel"))
        {
            if (PlayerPrefs.GetInt("unlockedLevel") < 9)
            {
                PlayerPrefs.SetInt("unlockedLevel", PlayerPrefs.GetInt("unlockedLevel") + 1);
            }
        }

        // The target scene is passed through the static loadingManager.sceneName, so it is set
        // before the loading scene loads.
        loadingManager.sceneName = "Menu";

        SceneManager.LoadScene("loadingScene");
    }

    public void survivalBack()
    {
        Time.timeScale = 1f;

        UISound.playNextSound = true;

        loadingManager.sceneName = "Menu";

        SceneManager.LoadScene("loadingScene");
    }

    public void OnRestartDown()
    {
        Time.timeScale = 1f;

        UISound.playButtonSound = true;

        // A restart targets the current scene's name, which reloads the same level through the
        // loading scene.
        loadingManager.sceneName = SceneManager.GetActiveScene().name;

        SceneManager.LoadScene("loadingScene");
    }

    public void OnMainMenuDown()
    {
        Time.timeScale = 1f;

        UISound.playButtonSound = true;

        loadingManager.sceneName = "Menu";

        SceneManager.LoadScene("loadingScene");
    }



}
