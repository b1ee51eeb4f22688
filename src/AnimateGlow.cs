/*
 * Pulses the object's uniform scale between 50 and 100, changing it by 1 each frame and reversing
 * at either end, so one grow-and-shrink cycle takes 100 frames.
 */
using UnityEngine;

public class AnimateGlow : MonoBehaviour
{
    private float scale = 50;
    private bool isMovingUp = true;
    void Start()
    {
    }

    void Update()
    {
        if (isMovingUp)
        {
            scale = scale + 1;
            this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
            if (scale >= 100)
            {
                isMovingUp = false;
            }
        }
        else
        {
            scale = scale - 1;
            this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
            if (scale <= 50)
            {
                isMovingUp = true;
            }
        }
    }
}
