/*
 * Fades a full-screen black Image out over two seconds, once after the object first awakens, and
 * then disables the Image component.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownPanel : MonoBehaviour
{
    Image image;

    bool removeImageBlackout;

    float elapsedTime = 0;



    void Awake()
    {
        image = GetComponent<Image>();
        image.color = Color.black;
        // This flag is set only in Awake, and OnEnable is empty, so re-enabling the object does
        // not replay the fade.
        removeImageBlackout = true;

    }


    void OnEnable()
    {

    }


    void Update()
    {
        if (removeImageBlackout)
        {
            elapsedTime += Time.deltaTime / (2f);
            image.color = new Color(0, 0, 0, 1- elapsedTime);
            if (elapsedTime >= 1f)
            {
                removeImageBlackout = false;
                elapsedTime = 0;
                // Alpha goes back to 1, but the Image is disabled, so nothing is drawn.
                image.color = new Color(0, 0, 0, 1);
                image.enabled = false;
            }
        }

    }

}
