/*
 * Drives an enemy that walks toward the player over the nav mesh and stops to shoot once it is
 * within its stopping distance. It reads the animator's base layer state to decide when it may
 * move.
 */
using UnityEngine;

public class followAI : MonoBehaviour
{

    UnityEngine.AI.NavMeshAgent agentEnemy;
    Transform player;

    GameObject characterManager;
    public Animator enemyAnim;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;

        agentEnemy = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Integer Random.Range gives 6 to 10, so enemies stop at different distances from the
        // player.
        agentEnemy.stoppingDistance = Random.Range(6, 11);
    }


    void Update()
    {
        // The destination is no longer updated once the Death state plays.
        if (!enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Death"))
        {
            agentEnemy.SetDestination(player.position);
        }

        if (agentEnemy.remainingDistance <= agentEnemy.stoppingDistance)
        {
            agentEnemy.isStopped = true;

            enemyAnim.SetBool("shoot", true);

        }
        else
        {
            enemyAnim.SetBool("shoot", false);

            // Out of range, the enemy still stays put while Death or Shooting plays, so those
            // animations finish before it moves again.
            if (!enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Death") && !enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Shooting"))
            {
                agentEnemy.isStopped = false;
            }
            else
            {
                agentEnemy.isStopped = true;
            }
        }
    }
}
