/*
 * Main-menu controller that moves between the main menu, gun screen, level selection, store and
 * medal panels by toggling their GameObjects. It also shows the coin total from PlayerPrefs every
 * frame. Play and Survival both open the gun screen first, and survivalSelected records which one
 * was pressed. OnGunPlayDown then either opens level selection or loads "loadingScene" with
 * "Survival" set in loadingManager.sceneName. Level buttons are enabled up to the stored
 * "unlockedLevel".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuScript : MonoBehaviour
{
    [Header("Highlight Object Here")]
    public GameObject[] highlightObject;

    [Header("Panel Here")]
    public GameObject levelSelection;
    public GameObject mainMenu;
    public Text coinText;

    public Text medalCoinText;
    public Button[] levelButton;

    /// <summary>
    /// Static, so the level number set by setLevelNumber stays readable after OnLevelDown changes
    /// scene.
    /// </summary>
    public static int currentLevel;
    public GameObject medalPanel;
    public Text totalKills;
    public Text totalHeadShot;

    public GameObject gunCanvasMain;
    public GameObject storeCanvas;

    /// <summary>
    /// Written by OnPlayDown and OnSurvivalDown and read by OnGunPlayDown. It stays false until
    /// Survival is pressed.
    /// </summary>
    private bool survivalSelected = false;

    // Start is called before the first frame update
    void Start()
    {
        unlockLevels();
    }

    private void unlockLevels()
    {
        // An unset "unlockedLevel" reads as 0, so button 0 is always enabled. A stored 2 enables
        // buttons 0, 1 and 2, and the stored value must be below levelButton.Length or the loop
        // throws.
        int unlockedLevel = PlayerPrefs.GetInt("unlockedLevel");
        for (int i = 0; i < unlockedLevel + 1; i++)
        {
            levelButton[i].interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        coinText.text = PlayerPrefs.GetInt("totalCoins").ToString();
        medalCoinText.text = PlayerPrefs.GetInt("totalCoins").ToString();
    }

    /// <summary>
    /// Every highlight is cleared before the passed one is shown, so only the most recently pressed
    /// menu entry stays highlighted.
    /// </summary>
    public void OnMenuButtonPressed(GameObject selectImage)
    {
        for(int i = 0; i < highlightObject.Length; i++)
        {
            highlightObject[i].SetActive(false);
        }

        selectImage.SetActive(true);
    }

    public void OnPlayDown()
    {
        survivalSelected = false;
        gunCanvasMain.SetActive(true);
        levelSelection.SetActive(false);
        mainMenu.SetActive(false);
        storeCanvas.SetActive(false);

        UISound.playButtonSound = true;
    }

    public void OnSurvivalDown()
    {
        survivalSelected = true;
        gunCanvasMain.SetActive(true);
        levelSelection.SetActive(false);
        mainMenu.SetActive(false);
        storeCanvas.SetActive(false);

        UISound.playButtonSound = true;
    }

    public void OnGunPlayDown()
    {
        UISound.playButtonSound = true;
        if (!survivalSelected)
        {
            gunCanvasMain.SetActive(false);
            mainMenu.SetActive(false);
            levelSelection.SetActive(true);
            storeCanvas.SetActive(false);
        }

        else
        {
            // The scene to open is passed through loadingManager.sceneName. Only "loadingScene" is
            // loaded here.
            loadingManager.sceneName = "Survival";
            SceneManager.LoadScene("loadingScene");
        }

    }

    public void OnGunBackDown()
    {
        gunCanvasMain.SetActive(false);
        levelSelection.SetActive(false);
        mainMenu.SetActive(true);
        storeCanvas.SetActive(false);

        UISound.playButtonSound = true;
    }

    public void setLevelNumber(int levelNumber)
    {
        currentLevel = levelNumber;
    }

    public void OnLevelDown(string sceneName)
    {
        UISound.playButtonSound = true;
        loadingManager.sceneName = sceneName;
        SceneManager.LoadScene("loadingScene");
    }

    /// <summary>
    /// Besides returning to the main menu, this also closes the medal panel, which the other
    /// navigation methods leave untouched.
    /// </summary>
    public void OnBackDown()
    {
        mainMenu.SetActive(true);
        levelSelection.SetActive(false);
        medalPanel.SetActive(false);
        storeCanvas.SetActive(false);

        UISound.playButtonSound = true;
    }

    /// <summary>
    /// Kill and headshot totals are read once when the panel opens, unlike the coin labels, which
    /// refresh every frame.
    /// </summary>
    public void OnMedalDown()
    {
        totalKills.text = PlayerPrefs.GetInt("totalKill").ToString();
        totalHeadShot.text = PlayerPrefs.GetInt("totalHeadShot").ToString();
        medalPanel.SetActive(true);

        UISound.playButtonSound = true;
    }

    public void OnShopDown()
    {
        gunCanvasMain.SetActive(false);
        levelSelection.SetActive(false);
        mainMenu.SetActive(false);
        storeCanvas.SetActive(true);

        UISound.playButtonSound = true;
    }
}
