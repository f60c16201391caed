/*
 * Spins the cube around the world Y axis with a one-finger drag, but only while OnMouseDown has
 * flagged this object as pressed; OnMouseUp clears that flag. Update reads the first touch each
 * frame, clears isRotating when the touch begins and sets it once the finger moves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class TouchRotate : MonoBehaviour
{
    public GameObject cube;
    public bool isRotating = false;
    public bool touchedobj = false;
    public float RateOfRotate = 1.0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnMouseDown()
    {
        touchedobj = true;
    }

    void OnMouseUp()
    {
        touchedobj = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (touchedobj == true)
        {
            //MOBILE TOUCH
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                // Two or more touches skip rotation entirely, so a multi-finger gesture never
                // spins the cube.
                if (Input.touchCount == 1)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        isRotating = false;
                    }
                    if (touch.phase == TouchPhase.Moved)
                    {
                        // Horizontal drag maps to a negated yaw. With a deltaPosition.x of 10 and
                        // RateOfRotate 1, the cube turns -10 degrees about world Y.
                        cube.transform.Rotate(0, -touch.deltaPosition.x * RateOfRotate, 0, Space.World);
                        isRotating = true;
                    }
                }

            }

        }

    }
}
