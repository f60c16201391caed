/*
 * Stores a head health value, set to 100 at start, alongside an enemy health script reference.
 */
using UnityEngine;

public class enemyheadController : MonoBehaviour
{
    public enemyHealthController enemyhealthScript;
    public int health;

    void Start()
    {
        health = 100;
    }
 

    void Update()
    {
        
    }
}
