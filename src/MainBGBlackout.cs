/*
 * Fades the attached Image from almost transparent black to a fixed alpha of 150/255 over half a
 * second, each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainBGBlackout : MonoBehaviour
{
    private bool startImageBlackout;
    private Image image;

    private float elapsedTime;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable ()
    {
        startImageBlackout = true;
        image = GetComponent<Image>();
        image.color = new Color (0f, 0f ,0f, 0.003921569f);
    }

    // Update is called once per frame
    void Update()
    {
        if (startImageBlackout)
        {
            // Dividing by 0.5 makes elapsedTime reach 1 after 0.5 s. At 0.25 s the alpha is
            // 75/255.
            elapsedTime += Time.deltaTime / 0.5f;
            image.color = new Color(0f, 0f, 0f, (elapsedTime * 150f)/255f);
            if(elapsedTime >= 1f)
            {
                startImageBlackout = false;
                elapsedTime = 0f;
                // Pins the final alpha because the last step can overshoot past 1.
                image.color = new Color (0f, 0f , 0f, 150f/255f);
            }
        }
    }
}
