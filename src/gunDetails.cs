/*
 * Holds one gun's stats for four upgrade levels, its prices and the PlayerPrefs key names it is
 * saved under. checkUpgrade turns the level stored under upgradePref into one of the flags
 * upgrade0–upgrade3. setStats then copies that level's damage, ammo and fire rate into the live
 * fields and saves them. Update repeats both steps and rereads the unlock key every frame, so
 * upgrades and purchases made elsewhere show up without further calls. The sliders are written
 * before that refresh, so a change reaches them one frame later.
 */
using UnityEngine;
using UnityEngine.UI;

public class gunDetails : MonoBehaviour
{
    [Header("******STAT OF FIRST GUN******")]
    public int damage;
    public int ammoCount;
    public float fireRate;

    [Space(15)]

    [Header("******STAT OF SECOND GUN******")]
    public int damage1;
    public int ammoCount1;
    public float fireRate1;

    [Space(15)]

    [Header("******STAT OF THIRD GUN******")]
    public int damage2;
    public int ammoCount2;
    public float fireRate2;

    [Space(15)]

    [Header("******STAT OF FOURTH GUN******")]
    public int damage3;
    public int ammoCount3;
    public float fireRate3;

    [Space(30)]

    [Header("******UI STAT SLIDER******")]
    public Slider damageSlider;
    public Slider ammoSlider;
    public Slider fireRateSlider;

    [Space(30)]

    [Header("******LEVEL STAT******")]
    public bool upgrade0;
    public bool upgrade1;
    public bool upgrade2;
    public bool upgrade3;

    [Space(30)]

    [Header("******FOR NEW PURCHASE******")]
    public bool gunUnlocked;

    [Space(15)]

    [Header("******COST******")]
    public int gunCost;
    public int upgradeCost;

    [Space(30)]

    #region PREFERENCE STRING
    [Header("******PREFERENCE STRING NAME******")]
    public string damagePref;
    public string ammoPref;
    public string firePref;
    public string upgradePref;
    public string unlockPref;
    #endregion

    void Awake()
    {
        // Awake applies the saved upgrade level first, so an upgraded gun starts from its level
        // values rather than the level 0 fields.
        checkUpgrade();
        setStats();

        if (PlayerPrefs.GetInt(unlockPref) == 1)
        {
            gunUnlocked = true;
        }

        else
        {
            gunUnlocked = false;
        }
    }

    void Start()
    {
        checkUpgrade();


        // A stored 0 counts as unset. If damagePref holds 40, damage becomes 40; if it holds 0,
        // the current damage is saved instead.
        if (PlayerPrefs.GetInt(damagePref) != 0)
        {
            damage = PlayerPrefs.GetInt(damagePref);
        }

        else
        {
            PlayerPrefs.SetInt(damagePref, damage);
        }

        if (PlayerPrefs.GetInt(ammoPref) != 0)
        {
            ammoCount = PlayerPrefs.GetInt(ammoPref);
        }

        else
        {
            PlayerPrefs.SetInt(ammoPref, ammoCount);
        }

        if (PlayerPrefs.GetFloat(firePref) != 0)
        {
            // The saved fire rate is rounded to one decimal place, so a stored 1.26 becomes 1.3.
            fireRate = (float)System.Math.Round(PlayerPrefs.GetFloat(firePref), 1);
        }

        else
        {
            PlayerPrefs.SetFloat(firePref, fireRate);
        }

        if (PlayerPrefs.GetInt(unlockPref) == 1)
        {
            gunUnlocked = true;
        }

        else
        {
            gunUnlocked = false;
        }
    }


    void Update()
    {
        damageSlider.value = damage;
        ammoSlider.value = ammoCount;
        fireRateSlider.value = fireRate;

        checkUpgrade();
        setStats();

        if (PlayerPrefs.GetInt(unlockPref) == 1)
        {
            gunUnlocked = true;
        }

        else
        {
            gunUnlocked = false;
        }
    }

    public void checkUpgrade()
    {
        if(PlayerPrefs.GetInt(upgradePref) == 0)
        {
            upgrade0 = true;
            upgrade1 = false;
            upgrade2 = false;
            upgrade3 = false;
        }

        else if (PlayerPrefs.GetInt(upgradePref) == 1)
        {
            upgrade0 = false;
            upgrade1 = true;
            upgrade2 = false;
            upgrade3 = false;
        }

        else if (PlayerPrefs.GetInt(upgradePref) == 2)
        {
            upgrade0 = false;
            upgrade1 = false;
            upgrade2 = true;
            upgrade3 = false;
        }

        else if (PlayerPrefs.GetInt(upgradePref) == 3)
        {
            upgrade0 = false;
            upgrade1 = false;
            upgrade2 = false;
            upgrade3 = true;
        }
    }

    void setStats()
    {
        // Level 0 copies nothing, so the live stats keep whatever the inspector or Start gave
        // them.
        if (upgrade1)
        {
            damage = damage1;
            PlayerPrefs.SetInt(damagePref, damage);
            ammoCount = ammoCount1;
            PlayerPrefs.SetInt(ammoPref, ammoCount);
            fireRate = fireRate1;
            PlayerPrefs.SetFloat(firePref, fireRate);
        }

        else if (upgrade2)
        {
            damage = damage2;
            PlayerPrefs.SetInt(damagePref, damage);
            ammoCount = ammoCount2;
            PlayerPrefs.SetInt(ammoPref, ammoCount);
            fireRate = fireRate2;
            PlayerPrefs.SetFloat(firePref, fireRate);
        }

        else if(upgrade3)
        {
            damage = damage3;
            PlayerPrefs.SetInt(damagePref, damage);
            ammoCount = ammoCount3;
            PlayerPrefs.SetInt(ammoPref, ammoCount);
            fireRate = fireRate3;
            PlayerPrefs.SetFloat(firePref, fireRate);
        }
    }
}
