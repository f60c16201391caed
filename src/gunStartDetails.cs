/*
 * Seeds the saved stats on the first run only. While the "gunstartDetails" flag is unset, it
 * writes every gun's inspector damage, ammo count and fire rate into that gun's PlayerPrefs keys,
 * then sets the flag to 1.
 */
using UnityEngine;

public class gunStartDetails : MonoBehaviour
{
    public GameObject[] allGuns;

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("gunstartDetails") != 1)
        {
            PlayerPrefs.SetInt("gunstartDetails", 1);
            assignStats();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void assignStats()
    {
        // Each element of allGuns must carry a gunDetails component, or GetComponent returns null
        // and the loop throws.
        for(int i = 0; i < allGuns.Length; i++)
        {
            PlayerPrefs.SetInt(allGuns[i].GetComponent<gunDetails>().damagePref, allGuns[i].GetComponent<gunDetails>().damage);
            PlayerPrefs.SetInt(allGuns[i].GetComponent<gunDetails>().ammoPref, allGuns[i].GetComponent<gunDetails>().ammoCount);
            PlayerPrefs.SetFloat(allGuns[i].GetComponent<gunDetails>().firePref, allGuns[i].GetComponent<gunDetails>().fireRate);
        }
    }
}
