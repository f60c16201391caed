using UnityEngine;
using UnityEngine.UI;

public class reduceAlpha : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Waits 2 seconds, then fades the image out over 2 more seconds.
        Invoke("startReduction", 2f);
    }

    // Update is called once per frame
    void Update()
    {
        // When alpha reaches exactly 0, the object turns itself off and this check stops running.
        if (GetComponent<Image>().canvasRenderer.GetAlpha() == 0)
        {
            gameObject.SetActive(false);
        }
    }

    void startReduction()
    {
        // Alpha is reset to 1 first, so the fade always starts from fully opaque.
        GetComponent<Image>().canvasRenderer.SetAlpha(1.0f);

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        GetComponent<Image>().CrossFadeAlpha(0, 2f, false);


    }
}
