/*
 * Deactivates its object a set number of seconds after each enable; deactivation stops the
 * coroutine, so every re-enable restarts the full wait.
 */
using System.Collections;
using UnityEngine;

public class DisableInFewSeconds : MonoBehaviour {

    public float seconds;

    void OnEnable () {
        StartCoroutine(DisableInSomeSeconds());
    }

    IEnumerator DisableInSomeSeconds()
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
