/*
 * A short-lived blast volume that destroys itself after 0.75 seconds and damages every enemy
 * collider that enters it while it exists.
 */
using UnityEngine;

public class blastScript : MonoBehaviour
{

    private void Awake()
    {
        
    }

    void Start()
    {
        Invoke("destory", 0.75f);
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {

        if (col.tag == "enemy")
        {
            // Each enemy caught loses 200 health and is flagged as having detected the player.
            col.GetComponent<enemyHealthController>().currentHealth -= 200f;

            col.GetComponent<enemyMovementController>().playerDetected = true; 

        }
    }


    void destory()
    {
        Destroy(gameObject);
    }
}
