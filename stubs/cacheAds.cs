// Stand-in for the ad service: it shows no ad and says so in the log.
using UnityEngine;

public class cacheAds : MonoBehaviour
{
    public static void showAds()
    {
        Debug.Log("cacheAds stand-in: no ad shown");
    }
}
