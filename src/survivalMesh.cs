/*
 * At start, spawnEnemy activates one randomly chosen enemyMesh entry. Integer Random.Range gives
 * indices 0 to Length minus 1.
 */
using UnityEngine;

public class survivalMesh : MonoBehaviour
{
    public GameObject[] enemyMesh;
    private int randomMesh;

    void Start()
    {
        spawnEnemy();
    }

    void Update()
    {
        
    }

    private void spawnEnemy()
    {
        randomMesh = Random.Range(0, enemyMesh.Length);

        enemyMesh[randomMesh].SetActive(true);

    }
}
