using UnityEngine;

/// <summary>
/// The camera-look touch area. While it is pressed, a one-finger drag turns the camera around the
/// world Y axis, and moveUI leaves the joystick where it is.
/// </summary>
public class rotateCam : MonoBehaviour
{
    public GameObject mainCamera;
    public bool pressed;
    public float RateOfRotate = 1.0f;

    void Update()
    {
        if (pressed && Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved)
            {
                mainCamera.transform.Rotate(0, touch.deltaPosition.x * RateOfRotate, 0, Space.World);
            }
        }
    }

    public void OnPressed()
    {
        pressed = true;
    }

    public void OnReleased()
    {
        pressed = false;
    }
}
