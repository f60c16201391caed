using UnityEngine;

public class getEnemyCamera : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject enemyHealth;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // billBoard reads mainCamera from here, so it has to be found in Start, before billBoard's
        // first Update.
        enemyHealth.GetComponent<Canvas>().worldCamera = mainCamera.GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
