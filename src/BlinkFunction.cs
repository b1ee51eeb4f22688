/*
 * Blinks the attached UI Image by flipping its enabled flag every 20 frames. The rate follows the
 * frame rate, so at 60 fps it toggles three times a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkFunction : MonoBehaviour
{
    private Image arrowImage;
    private int count=0;

    // Use this for initialization
    void Awake()
    {
        arrowImage = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        count++;
        if(count >= 20)
        {
            if (arrowImage.enabled)
            {
                arrowImage.enabled = false;
            }
            else
            {
                arrowImage.enabled = true;
            }
            count = 0;
        }
    }
}
