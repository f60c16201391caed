/*
 * Gives an enemy line-of-sight checks and a fire-and-reload cycle. Every frame, seePlayer casts a
 * ray from one origin toward each end point and sets canSeePlayer when any of the first three rays
 * strikes a collider tagged Player before anything else. enemyFire is public, and each call either
 * fires a bullet with sound and a muzzle flash or, on every fireRate-th call, triggers a reload
 * animation and sound instead.
 */
using UnityEngine;

public class enemyManager : MonoBehaviour
{
    public Transform seePlayerOrigin;
    public Transform[] seePlayerEnd;

    private Vector3 seePlayerDirection;

    public bool canSeePlayer1;
    public bool canSeePlayer2;
    public bool canSeePlayer3;

    public bool canSeePlayer;
    
    /// <summary>
    /// All rays in the loop share this field, and each hit is read right after its own cast.
    /// </summary>
    RaycastHit hitInfo;

    private int fireCount;
    public Transform gunEnd;
    public GameObject enemyBulletPrefab;

    public GameObject enemyMuzzle;

    public int fireRate;

    private AudioSource enemyAudio;
    public AudioClip enemyShootSound;

    public AudioClip enemyReloadSound;


    void Start()
    {
        enemyAudio = GetComponent<AudioSource>();
    }


    void Update()
    {
        seePlayer();
    }

    private void seePlayer()
    {
        // Only indices 0 to 2 map to a flag. Rays to any further end points are cast and logged
        // but change nothing.
        for (int i = 0; i < seePlayerEnd.Length; i++)
        {
            seePlayerDirection = seePlayerEnd[i].transform.position - seePlayerOrigin.position;
            // The ray length equals the distance to the end point, so nothing beyond it counts. A
            // ray sees the player only if the first collider it hits is tagged Player.
            if (Physics.Raycast(seePlayerOrigin.position, seePlayerDirection, out hitInfo,
                 Vector3.Distance(seePlayerOrigin.position, seePlayerEnd[i].transform.position)))
            {

                Debug.Log("See Colider Name: " + hitInfo.collider.name);

                if (hitInfo.collider.tag == "Player")
                {
                    if (i == 0)
                    {
                        canSeePlayer1 = true;
                    }

                    if (i == 1)
                    {
                        canSeePlayer2 = true;
                    }

                    if (i == 2)
                    {
                        canSeePlayer3 = true;
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        canSeePlayer1 = false;
                    }

                    if (i == 1)
                    {
                        canSeePlayer2 = false;
                    }

                    if (i == 2)
                    {
                        canSeePlayer3 = false;
                    }
                }
            }
            else
            {
                if (i == 0)
                {
                    canSeePlayer1 = false;
                }

                if (i == 1)
                {
                    canSeePlayer2 = false;
                }

                if (i == 2)
                {
                    canSeePlayer3 = false;
                }
            }
        }

        if (canSeePlayer1 || canSeePlayer2 || canSeePlayer3)
        {
            canSeePlayer = true;
        }
        else
        {
            canSeePlayer = false;
        }
    }

    public void enemyFire()
    {
        fireCount++;

        // Example: with fireRate 4, calls 1 to 3 fire and call 4 reloads, which resets the count
        // to 0 so the cycle starts again.
        if (fireCount == fireRate)
        {
            GetComponent<Animator>().SetTrigger("reload");

            enemyAudio.PlayOneShot(enemyReloadSound);

            fireCount = 0;
        }
        else
        {
            Instantiate(enemyBulletPrefab, gunEnd.transform.position, gunEnd.transform.rotation);

            enemyAudio.PlayOneShot(enemyShootSound);

            enemyMuzzle.SetActive(true);
            // The flash is hidden 0.75 seconds later. A shot in that time turns it on again and
            // queues another hide.
            Invoke("hideMuzzle", 0.75f);
        }
    }
    void hideMuzzle()
    {
        enemyMuzzle.SetActive(false);
    }
}
