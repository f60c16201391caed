using UnityEngine;
using UnityEngine.UI;
public class playerUIController : MonoBehaviour
{
    Slider currentSlider;

    public GameObject fillArea;

    // Start is called before the first frame update
    void Start()
    {
        currentSlider = GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Hides the fill while the value is zero or below, and shows it again once the value rises
        // above zero.
        if (currentSlider.value <= 0 && gameObject.activeSelf)
        {
            fillArea.SetActive(false);
        }

        else if (currentSlider.value > 0)
        {
            fillArea.SetActive(true);
        }
    }
}
