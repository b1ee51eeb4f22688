/*
 * Shrinks the object from scale 1.25 to 0 over 0.8 seconds after each enable; Lerp clamps its
 * factor, so the scale stays at 0 afterwards.
 */
using UnityEngine;

public class CountDownAnim : MonoBehaviour {
    Transform myTransform;

    float newScale;

    float elapsedTime = 0;

    float originalScale = 1;


    void Awake()
    {
        myTransform = transform;

    }

    void OnEnable () {
        elapsedTime = 0;
    }
    
    // Update is called once per frame
    void Update () {
        elapsedTime += Time.deltaTime;
        newScale = Mathf.Lerp(1.25f, 0, elapsedTime * 1.25f);
        myTransform.localScale = new Vector3(newScale, newScale, newScale);



    }
}
