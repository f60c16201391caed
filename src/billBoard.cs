/*
 * Each frame, turns this object to match the main camera's rotation so it always faces the viewer.
 */
using UnityEngine;

public class billBoard : MonoBehaviour
{
    public getEnemyCamera cameraScript;

    void Start()
    {

    }

    void Update()
    {
        transform.LookAt(transform.position + cameraScript.mainCamera.transform.rotation * Vector3.forward,
        cameraScript.mainCamera.transform.rotation * Vector3.up);
    }
}
