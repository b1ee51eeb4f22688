/*
 * Adds frame time each update; once past two seconds it punches the object's scale by 0.1 per axis
 * for 1.95 seconds, then restarts the count.
 */
using UnityEngine;

public class PunchPosition : MonoBehaviour
{
    private float elapsedTime;

    private Vector3 punchAmount = new Vector3(0.1f, 0.1f, 0.1f);

    private void Start()
    {
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime > 2f)
        {
            iTween.PunchScale(gameObject, punchAmount, 1.95f);
            elapsedTime = 0f;
        }
    }
}
