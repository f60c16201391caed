/*
 * Handles the unlock and upgrade buttons for whichever gun changeGun is displaying. It charges
 * "totalCoins" in PlayerPrefs and writes that gun's unlockPref or upgradePref. It needs a
 * changeGun on the same GameObject, fetched in Start, and grants a one-time starting bundle of
 * coins and grenades.
 */
using UnityEngine;

public class upgradeGun : MonoBehaviour
{
    public changeGun gunChangeScript;
    // Start is called before the first frame update
    void Start()
    {
        // A missing "testBonus" reads as 0, so the grant of 5000 coins and 5 grenades is given
        // once and then flagged.
        if (PlayerPrefs.GetInt("testBonus") == 0)
        {
            PlayerPrefs.SetInt("testBonus", 1);
            PlayerPrefs.SetInt("totalGrenade", 5);
            PlayerPrefs.SetInt("totalCoins", 5000);
        }
        gunChangeScript = GetComponent<changeGun>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnUnlockDown()
    {
        // An exact balance is enough and leaves 0 coins. Setting unlockPref to 1 is all that is
        // needed, since gunDetails and changeGun reread it on their next Update.
        if(PlayerPrefs.GetInt("totalCoins") >= gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().gunCost)
        {
            UISound.playBuySound = true;
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().gunCost);
            PlayerPrefs.SetInt(gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().unlockPref, 1);
        }

        else
        {
            UISound.playDeclineSound = true;
        }
    }

    public void OnUpgradeDown()
    {
        // A fully upgraded gun ignores the press and raises no sound. Otherwise the stored level
        // rises by one, for example 2 to 3. checkUpgrade runs at once, so upgrade3 blocks a second
        // press before the next Update.
        if (!gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().upgrade3)
        {
            if(PlayerPrefs.GetInt("totalCoins") >= gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().upgradeCost)
            {
                UISound.playBuySound = true;
                PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().upgradeCost);
                PlayerPrefs.SetInt(gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().upgradePref, PlayerPrefs.GetInt(gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().upgradePref) + 1);
                gunChangeScript.allGuns[gunChangeScript.currentGun].GetComponent<gunDetails>().checkUpgrade();
            }

            else
            {
                UISound.playDeclineSound = true;
            }
        }
    }
}
