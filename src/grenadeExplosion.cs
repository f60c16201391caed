using UnityEngine;

public class grenadeExplosion : MonoBehaviour
{
    public GameObject explosionPrefab;
    public GameObject blastPrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The explosion happens 2.5 seconds after this call, at wherever the grenade is at that
    /// moment.
    /// </summary>
    public void startGrenade()
    {
        Invoke("explodeGrenade", 2.5f);
    }

    void explodeGrenade()
    {
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        Instantiate(blastPrefab, transform.position, Quaternion.identity);
        // Both effects are spawned before the grenade removes itself.
        Destroy(gameObject);
    }
}
