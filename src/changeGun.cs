/*
 * Drives a gun-selection screen where currentGun indexes the allGuns entry on display, and the
 * arrow and category buttons change which one is active. Indices 0–1 form the primary category,
 * 2–7 secondary and 8 sniper. The gun equipped in each category is saved under the PlayerPrefs
 * keys "primary", "secondary" and "sniper". Each frame, Update refreshes the arrows, the
 * Select/Selected state and the coin label. It also calls unlockAction, which shows unlock or
 * upgrade controls from the current gun's gunDetails. Those controls read the unlock and upgrade
 * keys that upgradeGun writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class changeGun : MonoBehaviour
{
    [Header("All Guns")]
    public GameObject[] allGuns;
    /// <summary>
    /// Index into allGuns of the gun on display. The arrow methods keep it between 0 and
    /// allGuns.Length - 1, while the category buttons jump straight to 0, 2 or 8.
    /// </summary>
    public int currentGun;
    public GameObject nextButton;
    public GameObject prevButton;

    [Space(30)]

    #region Primary Button Attribute
    public Button primaryButton;
    public Sprite primaryNormalSprite;
    public Sprite primarySelectedSprite;
    /// <summary>
    /// The equipped gun indices are mirrored to PlayerPrefs, and Update compares currentGun against
    /// all three to decide whether Select shows "Selected".
    /// </summary>
    public int primaryGunNumber;
    #endregion

    [Space(10)]

    #region Secondary Button Attribute
    public Button secondaryButton;
    public Sprite secondaryNormalSprite;
    public Sprite secondarySelectedSprite;
    public int secondaryGunNumber;
    #endregion

    [Space(10)]

    #region Sniper Button Attribute
    public Button sniperButton;
    public Sprite sniperNormalSprite;
    public Sprite sniperSelectedSprite;
    public int sniperNumber;
    #endregion

    [Space(30)]

    #region Select Button Attribute
    public Button selectedButton;
    public Text selectButtonText;
    public Sprite selectSprite;
    public Sprite selectedSprite;
    #endregion

    [Space(30)]

    #region Unlock, Select, Upgrade Attribute
    public Text coinText;
    [Space(15)]

    public GameObject selectButton;

    public GameObject unlockButton;
    public Text unlockText;

    public Button upgradeButton;
    public GameObject upgradeImage;
    public Text upgradeText;

    #endregion



    /// <summary>
    /// Marks guns 0, 2 and 8 as owned every time this component wakes, so each category always has
    /// a usable default. allGuns needs at least nine entries, or the index 8 throws.
    /// </summary>
    void Awake()
    {
        PlayerPrefs.SetInt(allGuns[0].GetComponent<gunDetails>().unlockPref, 1);
        PlayerPrefs.SetInt(allGuns[2].GetComponent<gunDetails>().unlockPref, 1);
        PlayerPrefs.SetInt(allGuns[8].GetComponent<gunDetails>().unlockPref, 1);
    }

    void Start()
    {
        // OnEnable runs before Start, so its first sprite and unlock refresh use the serialized
        // currentGun. This resets the index to 0 and refreshes the unlock controls again.
        currentGun = 0;
        unlockAction();
    }

    void OnEnable()
    {
        // An unset "assignGuns" reads as 0. So the first enable saves the defaults 0, 2 and 8 and
        // sets the flag, and every later enable reloads the saved choices.
        if(PlayerPrefs.GetInt("assignGuns") == 0)
        {
            PlayerPrefs.SetInt("assignGuns", 1);

            primaryGunNumber = 0;
            PlayerPrefs.SetInt("primary", primaryGunNumber);

            secondaryGunNumber = 2;
            PlayerPrefs.SetInt("secondary", secondaryGunNumber);

            sniperNumber = 8;
            PlayerPrefs.SetInt("sniper", sniperNumber);
        }

        else if(PlayerPrefs.GetInt("assignGuns") == 1)
        {
            primaryGunNumber = PlayerPrefs.GetInt("primary");
            secondaryGunNumber = PlayerPrefs.GetInt("secondary");
            sniperNumber = PlayerPrefs.GetInt("sniper");
        }

        switchButtonSprite();
        unlockAction();
    }

    // Update is called once per frame
    void Update()
    {
        // The arrows hide at the ends of the list. With nine guns, next disappears at index 8 and
        // previous at index 0.
        if (currentGun == allGuns.Length - 1)
        {
            nextButton.SetActive(false);
        }

        else
        {
            nextButton.SetActive(true);
        }

        if (currentGun == 0)
        {
            prevButton.SetActive(false);
        }

        else
        {
            prevButton.SetActive(true);
        }

        // The Select button is disabled whenever the displayed gun is already equipped in any of
        // the three categories.
        if (currentGun == primaryGunNumber || currentGun == secondaryGunNumber || currentGun == sniperNumber)
        {
            selectedButton.enabled = false;
            selectedButton.GetComponent<Image>().sprite = selectedSprite;

            selectButtonText.text = "Selected";
        }

        else
        {
            selectedButton.enabled = true;
            selectedButton.GetComponent<Image>().sprite = selectSprite;

            selectButtonText.text = "Select";
        }

        coinText.text = PlayerPrefs.GetInt("totalCoins").ToString();

        // unlockAction runs every frame, so a purchase made through upgradeGun appears here
        // without an explicit refresh call.
        unlockAction();
    }

    /// <summary>
    /// Highlights the category button whose index range contains currentGun. An index above 8
    /// matches no branch and leaves all three sprites as they were.
    /// </summary>
    void switchButtonSprite()
    {
        if (currentGun == 0 || currentGun == 1)
        {
            primaryButton.GetComponent<Image>().sprite = primarySelectedSprite;
            secondaryButton.GetComponent<Image>().sprite = secondaryNormalSprite;
            sniperButton.GetComponent<Image>().sprite = sniperNormalSprite;
        }

        else if (currentGun >= 2 && currentGun <= 7)
        {
            primaryButton.GetComponent<Image>().sprite = primaryNormalSprite;
            secondaryButton.GetComponent<Image>().sprite = secondarySelectedSprite;
            sniperButton.GetComponent<Image>().sprite = sniperNormalSprite;
        }

        else if (currentGun == 8)
        {
            primaryButton.GetComponent<Image>().sprite = primaryNormalSprite;
            secondaryButton.GetComponent<Image>().sprite = secondaryNormalSprite;
            sniperButton.GetComponent<Image>().sprite = sniperSelectedSprite;
        }
    }

    public void OnPrevDown()
    {
        // The old gun is hidden before the index changes and the new one shown after, so the
        // active object follows currentGun.
        if (currentGun > 0)
        {
            allGuns[currentGun].SetActive(false);
            currentGun--;
            allGuns[currentGun].SetActive(true);
            unlockAction();
            switchButtonSprite();

            UISound.playNextSound = true;
        }
    }

    public void OnNextDown()
    {
        if (currentGun < allGuns.Length - 1)
        {
            allGuns[currentGun].SetActive(false);
            currentGun++;
            allGuns[currentGun].SetActive(true);

            unlockAction();
            switchButtonSprite();

            UISound.playNextSound = true;
        }
    }

    /// <summary>
    /// Jumps to the first gun of a category and sets the three category sprites directly rather
    /// than through switchButtonSprite. unlockAction is not called here, but Update runs it on the
    /// next frame.
    /// </summary>
    public void OnPrimaryDown()
    {
        allGuns[currentGun].SetActive(false);

        currentGun = 0;
        allGuns[currentGun].SetActive(true);

        primaryButton.GetComponent<Image>().sprite = primarySelectedSprite;
        secondaryButton.GetComponent<Image>().sprite = secondaryNormalSprite;
        sniperButton.GetComponent<Image>().sprite = sniperNormalSprite;

        UISound.playButtonSound = true;
    }

    public void OnSecondaryDown()
    {
        allGuns[currentGun].SetActive(false);

        currentGun = 2;
        allGuns[currentGun].SetActive(true);

        primaryButton.GetComponent<Image>().sprite = primaryNormalSprite;
        secondaryButton.GetComponent<Image>().sprite = secondarySelectedSprite;
        sniperButton.GetComponent<Image>().sprite = sniperNormalSprite;

        UISound.playButtonSound = true;
    }

    public void OnSniperDown()
    {
        allGuns[currentGun].SetActive(false);

        currentGun = 8;
        allGuns[currentGun].SetActive(true);

        primaryButton.GetComponent<Image>().sprite = primaryNormalSprite;
        secondaryButton.GetComponent<Image>().sprite = secondaryNormalSprite;
        sniperButton.GetComponent<Image>().sprite = sniperSelectedSprite;

        UISound.playButtonSound = true;
    }

    /// <summary>
    /// unlockAction only shows the Select button for unlocked guns. This method equips the
    /// displayed gun in the category its index falls in and saves it. An index above 8 does nothing
    /// and raises no sound flag.
    /// </summary>
    public void OnSelectDown()
    {
        if(currentGun == 0 || currentGun == 1)
        {
            primaryGunNumber = currentGun;
            PlayerPrefs.SetInt("primary", primaryGunNumber);
            UISound.playButtonSound = true;
        }

        else if (currentGun >= 2 && currentGun <= 7)
        {
            secondaryGunNumber = currentGun;
            PlayerPrefs.SetInt("secondary", secondaryGunNumber);
            UISound.playButtonSound = true;
        }

        else if (currentGun == 8)
        {
            sniperNumber = currentGun;
            PlayerPrefs.SetInt("sniper", sniperNumber);
            UISound.playButtonSound = true;
        }
    }

    /// <summary>
    /// Switches between the unlock view, priced from gunCost, and the select/upgrade view for the
    /// displayed gun. Upgrading stays available until gunDetails sets upgrade3, which happens when
    /// the stored upgrade level reaches 3.
    /// </summary>
    void unlockAction()
    {
        if (allGuns[currentGun].GetComponent<gunDetails>().gunUnlocked)
        {
            unlockButton.SetActive(false);
            selectButton.SetActive(true);

            upgradeText.text = allGuns[currentGun].GetComponent<gunDetails>().upgradeCost.ToString();
            if (!allGuns[currentGun].GetComponent<gunDetails>().upgrade3)
            {
                upgradeImage.SetActive(true);
                upgradeButton.interactable = true;
            }

            else if (allGuns[currentGun].GetComponent<gunDetails>().upgrade3)
            {
                upgradeImage.SetActive(false);
                upgradeButton.interactable = false;
            }
        }

        else
        {
            // A locked gun cannot be upgraded, so the upgrade button is disabled whatever its
            // level.
            selectButton.SetActive(false);
            unlockText.text = allGuns[currentGun].GetComponent<gunDetails>().gunCost.ToString();
            unlockButton.SetActive(true);
            upgradeImage.SetActive(false);
            upgradeButton.interactable = false;
        }


    }
}
