/*
 * Tracks an enemy's health, copies it into a slider every frame, and runs the death sequence once
 * when health falls to zero or below. Other scripts lower currentHealth directly, and Update acts
 * on the change in the next frame. Death disables the head, collider, detection sphere and nav
 * agent, clears the animator flags, counts the kill, may spawn a drop, and destroys the object two
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyHealthController : MonoBehaviour
{

    public float currentHealth;
    public float maxHealth;

    public Slider enemyHealthBar;

    public GameObject detectionSphere;

    public GameObject enemyHead;

    public GameObject player;

    private int dropChance;

    public GameObject[] enemyDrops;

    private bool isdead;

    void Start()
    {
        currentHealth = maxHealth;

        enemyHealthBar.maxValue = maxHealth;
        enemyHealthBar.value = currentHealth;

        player = GameObject.FindGameObjectWithTag("Player");

        // This is rolled once at spawn. Integer Random.Range excludes the upper bound, so the
        // value is 0 to 9, and only 1 leads to a drop: one chance in ten.
        dropChance = Random.Range(0, 10);
    }


    void Update()
    {
        enemyHealthBar.value = currentHealth;

        // isdead keeps the sequence to a single run, because health stays at or below zero on
        // every frame until the object is destroyed.
        if (currentHealth <= 0f && !isdead)
        {
            isdead = true;

            enemyHead.SetActive(false);

            // With the collider off, trigger scripts such as the blast no longer reach this enemy.
            GetComponent<CapsuleCollider>().enabled = false;

            detectionSphere.SetActive(false);

            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;


            GetComponent<Animator>().SetBool("attack", false);
            GetComponent<Animator>().SetBool("patrol", false);
            GetComponent<Animator>().SetBool("playerDetected", false);

            GetComponent<enemyMovementController>().playerDetected = false;

            GetComponent<Animator>().SetTrigger("death");

            // goNextLevel compares this kill count with totalEnemy. The saved totalKill value
            // keeps a running count across sessions.
            player.GetComponent<shootingScript>().enemyKilled++;
            PlayerPrefs.SetInt("totalKill", PlayerPrefs.GetInt("totalKill") + 1);

            if (dropChance == 1)
            {
                int r = Random.Range(0, enemyDrops.Length); 
                // The drop spawns 0.75 units above the enemy's pivot.
                Vector3 drop = new Vector3(transform.position.x , transform.position.y + 0.75f, transform.position.z);

                Instantiate(enemyDrops[r], drop, Quaternion.identity);
            }

            // The delay leaves time for the death animation before the object is removed.
            Invoke("hideEnemy", 2.0f);


        }
       
    }

    void hideEnemy()
    {
        Destroy(gameObject);
    }


}
