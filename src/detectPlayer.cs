/*
 * A trigger on an enemy's child object; the player entering it flags the parent's movement
 * controller as having detected the player.
 */
using UnityEngine;

public class detectPlayer : MonoBehaviour
{

    void Start()
    {
        
    }


    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            transform.parent.GetComponent<enemyMovementController>().playerDetected = true;
        }
    }
}
