/*
 * Each time the object is enabled, it deactivates itself two seconds of scaled game time later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableInSomeTime : MonoBehaviour {

    void OnEnable()
    {
		StartCoroutine (DisableInFewSeconds());
    }

	IEnumerator DisableInFewSeconds()
	{
		yield return new WaitForSeconds (2f);
		gameObject.SetActive (false);
	}
}
