/*
 * Positions a floating joystick when pressed: the outer ring and the stick jump to the pointer and
 * become visible. Nothing happens while rotateScript's pressed flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class moveUI : MonoBehaviour
{

    public GameObject outerRing;
    public GameObject joyStick;
    public rotateCam rotateScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPressed()
    {
        if (!rotateScript.pressed)
        {
            // Input.mousePosition is in screen pixels. Reusing the ring's z for both objects keeps
            // them at the ring's existing depth.
            outerRing.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, outerRing.transform.position.z);
            joyStick.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, outerRing.transform.position.z);

            outerRing.GetComponent<Image>().enabled = true;
            joyStick.GetComponent<Image>().enabled = true;
        }
    }
}
