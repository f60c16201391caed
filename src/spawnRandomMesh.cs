/*
 * At start, activates one randomly picked entry of enemyMesh. Integer Random.Range excludes
 * Length, so the index is always valid.
 */
using UnityEngine;

public class spawnRandomMesh : MonoBehaviour
{

    public GameObject[] enemyMesh;
    private int randomMesh;

    void Start()
    {
        randomMesh = Random.Range(0, enemyMesh.Length);

        enemyMesh[randomMesh].SetActive(true);
    }


    void Update()
    {
        
    }

}
