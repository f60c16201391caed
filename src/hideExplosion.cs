/*
 * Destroys its explosion object 1.5 seconds after it starts.
 */
using UnityEngine;

public class hideExplosion : MonoBehaviour
{
    void Start()
    {
        Invoke("destory", 1.5f);   
    }

    void Update()
    {
        
    }

    void destory()
    {
        Destroy(gameObject);
    }
}
