/*
 * Plays the remove animation on bg through its TweensUI component, then deactivates the panel 0.3
 * s later so the animation can finish.
 */
using UnityEngine;
using System.Collections;

public class PoliceEliminatedPanel : MonoBehaviour {
	public GameObject bg;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable () {

	}
	
	public void RemoveAnim () {
		StartCoroutine(StartRemoveAnim());
	}

	IEnumerator StartRemoveAnim () {
		bg.GetComponent<TweensUI>().PlayRemoveAnim();
		yield return new WaitForSeconds(0.3f);
		gameObject.SetActive(false);
	}
}
