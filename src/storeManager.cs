/*
 * Sells grenade packs for coins stored in PlayerPrefs and refreshes the coin label every frame.
 * Each buy method checks the balance first, then deducts the price and adds grenades to
 * "totalGrenade". A short balance only raises the decline sound flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class storeManager : MonoBehaviour
{
    public Text coinText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        coinText.text = PlayerPrefs.GetInt("totalCoins").ToString();
    }

    public void onGrenadeDown1()
    {
        // The balance must be at least the price, so exactly 10000 coins buys one grenade and
        // leaves 0.
        if(PlayerPrefs.GetInt("totalCoins") >= 10000)
        {
            UISound.playBuySound = true;
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 10000);
            PlayerPrefs.SetInt("totalGrenade", PlayerPrefs.GetInt("totalGrenade") + 1);
        }

        else
        {
            UISound.playDeclineSound = true;
        }

    }

    public void onGrenadeDown2()
    {
        // The pack prices work out to 10000, 9500 and 9000 coins per grenade. With 20000 coins,
        // this pack leaves 1000.
        if (PlayerPrefs.GetInt("totalCoins") >= 19000)
        {
            UISound.playBuySound = true;
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 19000);
            PlayerPrefs.SetInt("totalGrenade", PlayerPrefs.GetInt("totalGrenade") + 2);
        }

        else
        {
            UISound.playDeclineSound = true;
        }
    }

    public void onGrenadeDown3()
    {
        if (PlayerPrefs.GetInt("totalCoins") >= 45000)
        {
            UISound.playBuySound = true;
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 45000);
            PlayerPrefs.SetInt("totalGrenade", PlayerPrefs.GetInt("totalGrenade") + 5);
        }

        else
        {
            UISound.playDeclineSound = true;
        }
    }
}
