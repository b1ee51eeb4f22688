using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// Used to display the frame rate in periodical intervals
/// This is attached with Text component
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    public Text fpsText;
    float elapsedTime;
    int count;
    void Start() { }

    void Update()
    {
        // Counts the frames in each second; the overshoot carries into the next second.
        elapsedTime += Time.deltaTime;
        ++count;
        if (elapsedTime > 1f)
        {
            fpsText.text = count.ToString ();
            elapsedTime -= 1f;
            count = 0;
        }
    }
}
