using UnityEngine;

/// <summary>
/// The player's tallies for this level. Dying enemies raise enemyKilled, and goNextLevel shows the
/// level complete once it reaches totalEnemy.
/// </summary>
public class shootingScript : MonoBehaviour
{
    public int enemyKilled;
    public int totalEnemy;
    public int headShotCount;
    public int coinCount;

    // Start is called before the first frame update
    void Start()
    {
        // Counts the enemies the level starts with.
        totalEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
    }
}
