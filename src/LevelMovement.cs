/*
 * Moves this rigidbody opposite the shared road direction each physics step, stopping it while
 * paused, ended or counting down, and publishes its per-step local z change.
 */
using UnityEngine;

public class LevelMovement : MonoBehaviour {

	public static Vector3 movementForRoad;
	public static float roadMovementZOffset=0;
	private Rigidbody rigidBody;
	private float turnSpeed = 20.0f;
	private Vector3 lastPos;
	// Use this for initialization
	void Start () {
		rigidBody = GetComponent<Rigidbody> ();
	}
	
	void FixedUpdate () {
		if (!UIControl.isGamePaused&&!GamePlayController.isGameEnded&&!UIControl.isCountdownGoingOn) {
			rigidBody.velocity = -movementForRoad * turnSpeed;
		} else {
			rigidBody.velocity=Vector3.zero;
		}
		// lastPos starts at zero, so the first step reports the whole local z position.
		roadMovementZOffset=this.transform.localPosition.z-lastPos.z;
		lastPos =  this.transform.localPosition;
	}
}
