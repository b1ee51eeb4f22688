/*
 * Sits on a trigger two levels below an AI car and makes that car brake when something enters the
 * trigger. Start finds the car's Rigidbody and one controller. OnTriggerEnter then calls
 * ApplyBrakes(0.5f, 0.3f) on whichever controller was found.
 */
using UnityEngine;

public class ColliderForBrake : MonoBehaviour {
	private GameObject parent1;
	private Rigidbody rigidBody;
	private TaxiAsOpponent taxiAsOpponent;
	private PoliceAsOpponent policeAsOpponent;
	private TaxiAsOpponent_DeathMode taxiAsOpponentDeathMode;
	private TaxiAsOpponent_DeathMode_DoubleAttack taxiAsOpponentDeathMode_DoubleAttack;
	// Use this for initialization
	void Start () {
		parent1 = this.gameObject.transform.parent.parent.gameObject;
		rigidBody = parent1.GetComponent<Rigidbody> ();
		// The checks run in a fixed order: the police controller wins over the two tags, and
		// TaxiAsOpponent is used only when none of those match, so at most one controller field is
		// set.
		if (parent1.GetComponent<PoliceAsOpponent> () != null) {
			policeAsOpponent = parent1.GetComponent<PoliceAsOpponent> ();
		}

		else if (parent1.CompareTag ("Opponent")) {
			taxiAsOpponentDeathMode = parent1.GetComponent<TaxiAsOpponent_DeathMode> ();
		}
		else if (parent1.CompareTag ("Opponent_DoubleAttack")) {
			taxiAsOpponentDeathMode_DoubleAttack = parent1.GetComponent<TaxiAsOpponent_DeathMode_DoubleAttack> ();
		}
		else if (parent1.GetComponent<TaxiAsOpponent> () != null) {
			taxiAsOpponent = parent1.GetComponent<TaxiAsOpponent> ();
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag.Equals ("TrafficCar_Sedan") || col.gameObject.tag.Equals("Opponent") || col.gameObject.name.Equals("PlayerCar")) {
			// For traffic and opponents, braking is skipped when the player car is ahead of this
			// car in z.
			if (!col.gameObject.name.Equals ("PlayerCar")) {
				if (playerCarControl.thisPosition.z > rigidBody.position.z) {
                    return;
                }
			}
			// Unity's object test is false for an unset field. The taxi controllers brake only for
			// the player car, while the police controller brakes for all three kinds of car.
			if(taxiAsOpponentDeathMode)
            {
                    if (col.gameObject.name.Equals("PlayerCar"))
                    {
						taxiAsOpponentDeathMode.ApplyBrakes(0.5f, 0.3f);
                    }
            }
			else if(taxiAsOpponentDeathMode_DoubleAttack)
            {
					if (col.gameObject.name.Equals("PlayerCar"))
					{
						taxiAsOpponentDeathMode_DoubleAttack.ApplyBrakes(0.5f, 0.3f);
					}
            }
			else if(taxiAsOpponent)
            {
					if (col.gameObject.name.Equals("PlayerCar"))
					{
						taxiAsOpponent.ApplyBrakes(0.5f, 0.3f);
					}
                
            }
			else if(policeAsOpponent)
            {
				policeAsOpponent.ApplyBrakes(0.5f, 0.3f);
            }
		}
	}
}
