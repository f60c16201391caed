/*
 * Spawns a grenade at the player's hand, launches it with an impulse and starts it, then swaps the
 * held grenade back for the weapon arm.
 */
using UnityEngine;

public class grenadeThrow : MonoBehaviour {

    public float throwForceForward;
    public float throwForceUp;
    public GameObject grenadePrefab;
    public GameObject playerHand;
    public GameObject weaponArm;

    public AudioSource grenadeSource;
    public AudioClip throwSound;

    void Start () {

    }

    void Update () {

    }

    public void throwGrenade () {
        // The throw sound plays on this object's source, not on the spawned grenade.
        grenadeSource.PlayOneShot(throwSound);
        GameObject grenadeFired = Instantiate(grenadePrefab, playerHand.transform.position, playerHand.transform.rotation);
        // Relative force acts along the spawned grenade's own axes, which it takes from the hand's
        // rotation.
        grenadeFired.GetComponent<Rigidbody>().AddRelativeForce(throwForceForward, throwForceUp, 0, ForceMode.Impulse); // the 0 represents the z axis
        grenadeFired.GetComponent<grenadeExplosion>().startGrenade();
    }

    public void hideGrenade () {
        weaponArm.SetActive(true);
        gameObject.SetActive(false); // the grenade which we drew
    }
}
