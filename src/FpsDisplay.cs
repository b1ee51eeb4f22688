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
        // Counts the frames in just over one second. The overshoot is dropped at reset, so 60
        // frames in 1.01 s shows 60.
        elapsedTime += Time.deltaTime;
        ++count;
        if (elapsedTime > 1f)
        {
            fpsText.text = count.ToString ();
            elapsedTime = 0;
            count = 0;
        }
    }
}
