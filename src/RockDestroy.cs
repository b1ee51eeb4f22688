/*
 * Deactivates this object once it is 100 units behind the player.
 */
using UnityEngine;

public class RockDestroy : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		if (this.gameObject.transform.localPosition.z < playerCarControl.thisPosition.z - 100) {
			this.gameObject.SetActive (false);
		}
	}
}
