/*
 * Destroys its decal object ten seconds after it starts.
 */
using UnityEngine;

public class destroyDecal : MonoBehaviour
{
    void Start()
    {
        Invoke("destory", 10.0f);
    }

    void Update()
    {
        
    }

    void destory()
    {
        Destroy(gameObject);
    }
}
