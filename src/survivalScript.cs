/*
 * A spawn point that creates a survivalEnemy when the player enters its sphere trigger, then stays
 * inactive for 25 seconds.
 */
using UnityEngine;

public class survivalScript : MonoBehaviour
{
    public GameObject survivalEnemy;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {

        if(other.gameObject.tag == "Player")
        {
            // The trigger is disabled first so that repeated entries spawn no more enemies until
            // resetCollider runs.
            GetComponent<SphereCollider>().enabled = false;

        

            Instantiate(survivalEnemy, transform.position, Quaternion.identity);

            Invoke("resetCollider", 25f);
        }
    }

    private void resetCollider()
    {
        GetComponent<SphereCollider>().enabled = true;

    }

}
