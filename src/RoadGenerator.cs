/*
 * Hands this block to its parent for repositioning once the camera is 500 units past it.
 */
using UnityEngine;

public class RoadGenerator : MonoBehaviour {
	void Update () {
		if (Camera.main != null) {
			if (this.gameObject.transform.localPosition.z + 500 < Camera.main.transform.localPosition.z) {
				transform.parent.GetComponent<LevelBlockRepositioner> ().RepositionBlock (transform);
			}
		}
	}
}
