/*
 * Moves an enemy bullet along its own forward axis at bulletspeed units per second. Time.deltaTime
 * scales the step by frame time.
 */
using UnityEngine;

public class movebulllet : MonoBehaviour
{
    public float bulletspeed;
    public float bulletDamage;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * bulletspeed, Space.Self);

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // A player hit subtracts bulletDamage, calls OnPlayerHit, and removes the bullet.
            other.GetComponent<playerHealth>().currentHealth -= bulletDamage;

            other.GetComponent<playerHealth>().OnPlayerHit();


            Destroy(gameObject);
        }

        else if (other.tag != "enemy bullet" && other.tag != "detection" && other.tag != "enemy")
        {
            // Other enemy bullets, detection triggers and enemies are passed through. Any other
            // collider removes the bullet.
            Destroy(gameObject);
        }
    }
}
