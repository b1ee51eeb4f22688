/*
 * Adds frame time each update; once past two seconds it punches the object's scale by 2 per axis
 * for one second, then restarts the count.
 */
using UnityEngine;

public class PunchScale : MonoBehaviour
{
    private float elapsedTime;

    private Vector3 punchAmount = new Vector3(2f, 2f, 2f);

    private void Start()
    {
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime > 2f)
        {
            iTween.PunchScale(gameObject, punchAmount, 1f);
            elapsedTime = 0f;
        }
    }
}
