/*
 * Moves an enemy with a NavMeshAgent. The enemy patrols between two points, chases the player once
 * other scripts set playerDetected, or, if it is a static enemy, only turns to face the player and
 * attack. Update finishes setup once the agent is on the nav mesh. FixedUpdate drives patrol and
 * chase only while the enemy's health is above zero. The animator booleans patrol, playerDetected
 * and attack are kept in step with the current behaviour.
 */
using UnityEngine;

public class enemyMovementController : MonoBehaviour
{

    public Transform patrol1;
    public Transform patrol2;

    public Vector3 patrolPos1;
    public Vector3 patrolPos2;

    private UnityEngine.AI.NavMeshAgent enemyAgent;

    private Vector3 lookDirection;

    private Transform player;

    public bool patrolingEnemy;
    public bool playerDetected;
    public bool staticEnemy;

    /// <summary>
    /// Makes setup run once, on the first frame the agent stands on the nav mesh.
    /// </summary>
    private bool getpatrolData;


    void Start()
    {
        enemyAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").transform;

    }


    void Update()
    {

        if (enemyAgent.isOnNavMesh && !getpatrolData)
        {
            if (patrolingEnemy)
            {
                getpatrolData = true;

                // The patrol targets use the enemy's own height, so only the x and z of each
                // marker matter.
                patrolPos1 = new Vector3(patrol1.position.x, transform.position.y, patrol1.position.z);
                patrolPos2 = new Vector3(patrol2.position.x, transform.position.y, patrol2.position.z);

                enemyAgent.SetDestination(patrolPos1);
                enemyAgent.stoppingDistance = 0.1f;

                GetComponent<Animator>().SetBool("patrol", true);

            }
            else
            {
                getpatrolData = true;
                enemyAgent.stoppingDistance = 2;
            }
        }
    }

    private void FixedUpdate()
    {
        if (!staticEnemy)
        {
            if (GetComponent<enemyHealthController>().currentHealth > 0)
            {
                if (patrolingEnemy && !playerDetected)
                {
                    enemyPatrol();
                }

                // This runs every physics step but does nothing until playerDetected is set.
                chasePlayer();
            }
        }
        else
        {
            if (GetComponent<enemyHealthController>().currentHealth > 0)
            {
                chasePlayer();
            }
        }
    }

    private void enemyPatrol()
    {
        // The enemy turns around only after the agent arrives. Whichever patrol point lies within
        // stoppingDistance (0.1) decides that the other point becomes the next target.
        if (!playerDetected && GetComponent<enemyHealthController>().currentHealth > 0
            && enemyAgent.remainingDistance <= enemyAgent.stoppingDistance)
        {
            if (Vector3.Distance(transform.position, patrolPos1) <= enemyAgent.stoppingDistance)
            {
                enemyAgent.SetDestination(patrolPos2);
            }
            else if (Vector3.Distance(transform.position, patrolPos2) <= enemyAgent.stoppingDistance)
            {
                enemyAgent.SetDestination(patrolPos1);
            }

        }
    }

    private void chasePlayer()
    {
        if (playerDetected && !staticEnemy)
        {
            // The chase raises the stopping distance to 10 and the speed to 6, overriding the
            // patrol values from setup.
            enemyAgent.stoppingDistance = 10f;
            enemyAgent.SetDestination(player.position);

            enemyAgent.speed = 6f;

            GetComponent<Animator>().SetBool("patrol", false);
            GetComponent<Animator>().SetBool("playerDetected", true);

            // Near the end of its path the enemy halts, faces the player and attacks. Otherwise it
            // clears the attack flag and moves on.
            if (enemyAgent.remainingDistance <= enemyAgent.stoppingDistance)
            {
                GetComponent<Animator>().SetBool("attack", true);

                // Zeroing the velocity as well as stopping the agent halts it at once instead of
                // letting it slow down.
                enemyAgent.velocity = Vector3.zero;

                enemyAgent.isStopped = true;

                lookDirection = player.position - transform.position;

                transform.rotation = Quaternion.LookRotation(lookDirection);
            }
            else
            {
                GetComponent<Animator>().SetBool("attack", false);

                enemyAgent.isStopped = false;
            }
        }
        else if (playerDetected && staticEnemy)
        {
            // A static enemy never steers its agent. Once the player is detected, it only faces
            // the player and attacks.
            GetComponent<Animator>().SetBool("patrol", false);
            GetComponent<Animator>().SetBool("playerDetected", true);

            GetComponent<Animator>().SetBool("attack", true);

            enemyAgent.velocity = Vector3.zero;
            enemyAgent.isStopped = true;

            lookDirection = player.position - transform.position;

            transform.rotation = Quaternion.LookRotation(lookDirection);
        }
    }
}
