/*
 * Makes the owning police car attack on its right side when the player car enters this trigger.
 */
using UnityEngine;

public class RightSideBoxCollider : MonoBehaviour {

	GameObject parent;
	Rigidbody rigidBody;
	PoliceAsOpponent policeAsOpponent;

	void Start () {
		// The car is taken to be two levels up, on the grandparent of this collider.
		parent = this.gameObject.transform.parent.parent.gameObject;
		rigidBody = parent.GetComponent<Rigidbody> ();
		if (parent.GetComponent<PoliceAsOpponent> () != null) {
			policeAsOpponent = parent.GetComponent<PoliceAsOpponent> ();
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name.Equals ("PlayerCar")) {
			policeAsOpponent.AttackOnRightSide ();
		}
	}
}
