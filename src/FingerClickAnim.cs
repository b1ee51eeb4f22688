using System.Collections;
using UnityEngine;
/// <summary>
/// Used to do exact finger click animation where every 0.5 seconds, the finger sprite changes to normal position and the click position
/// This is already attached to a UI Image 
/// </summary>
using UnityEngine.UI;

public class FingerClickAnim : MonoBehaviour
{
    public Image FC1;
    public Image FC2;
    const float delay = 0.5f;
    /// <summary>
    /// Both images start hidden each time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        FC1.enabled = false;
        FC2.enabled = false;
        StartCoroutine(EnableAnim());
    }

    /// <summary>
    /// After 1 s with nothing shown, each 1.5 s cycle shows FC1 for 1 s and FC2 for 0.5 s.
    /// </summary>
    IEnumerator EnableAnim()
    {
        yield return new WaitForSeconds(delay);
        yield return new WaitForSeconds(delay);
        FC1.enabled = true;
        FC2.enabled = false;
        while (gameObject.activeSelf)
        {
            yield return new WaitForSeconds(delay);
            FC1.enabled = false;
            FC2.enabled = true;
            yield return new WaitForSeconds(delay);
            FC1.enabled = true;
            FC2.enabled = false;
            yield return new WaitForSeconds(delay);
        }
    }

}
