/*
 * Each frame, turns this object toward the player.
 */
using UnityEngine;

public class enemyShoot : MonoBehaviour
{
    public Animator enemyAnim;
    public Transform player;

    Vector3 lookDirection;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        lookDirection = player.position - transform.position;
        // Zeroing the height difference keeps the rotation level, so the object never tilts up or
        // down.
        lookDirection.y = 0;

        transform.rotation = Quaternion.LookRotation(lookDirection);
    }
}
