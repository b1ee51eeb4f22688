/*
 * Makes the police opponent brake when its trigger touches a TrafficCar_Sedan, unless the taxi
 * player is more than 10 units ahead in z. For example, with the taxi at 130 and the police at
 * 115, the brake is skipped.
 */
using UnityEngine;

public class ColliderForBrake_PoliceAsOpponent : MonoBehaviour {

	private GameObject parent;
	private Rigidbody rigidBody;
	private PoliceAsOpponent policeAsOpponent;
	// Use this for initialization
	void Start () {
		parent = this.gameObject.transform.parent.parent.gameObject;
		rigidBody = parent.GetComponent<Rigidbody> ();
		if(parent.GetComponent<PoliceAsOpponent>() != null)
        {
			policeAsOpponent = parent.GetComponent<PoliceAsOpponent> ();
        }
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag.Equals ("TrafficCar_Sedan"))
        {
			if(TaxiAsPlayer.thisPosition.z - PoliceAsOpponent.thisPosition.z> 10) {
				return;
			}
			policeAsOpponent.ApplyBrakes (0.5f, 0.3f);
		}
	}
}
