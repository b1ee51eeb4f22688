/*
 * Spins the object 5 degrees about z every frame.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		this.gameObject.transform.Rotate (new Vector3 (0, 0, -5));
	}
}
