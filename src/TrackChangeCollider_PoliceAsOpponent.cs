using UnityEngine;

/// <summary>
/// This class will make the opponent change its tracks (slowly forcefully towards left or right) when it detects a traffic car and when
/// that particular traffic car is nearer to the opponent X position
/// </summary>
public class TrackChangeCollider_PoliceAsOpponent : MonoBehaviour
{
	#region PRIVATE VARIABLES
	PoliceAsOpponent policeAsOpponent;
	#endregion

    private GameObject parent;

    private Rigidbody rigidBody;

	void Start()
	{
		// The trigger must sit two levels below the object holding the Rigidbody and
		// PoliceAsOpponent.
		parent = gameObject.transform.parent.parent.gameObject;

		rigidBody = parent.GetComponent<Rigidbody> ();

		policeAsOpponent = parent.GetComponent<PoliceAsOpponent> ();
    }

    private void OnTriggerEnter(Collider col)
    {
		if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.TAXI_AS_PLAYER) {
			if (col.gameObject.tag.Equals ("TrafficCar_Sedan")) {

				// The movement factor is set before every change.
				policeAsOpponent.slotMovementFactor = 0.1f;
				// The traffic car's local x is compared with the opponent's stored x, and the
				// opponent steers away from the car.
				if (col.gameObject.transform.localPosition.x > PoliceAsOpponent.thisPosition.x) {

					policeAsOpponent.InitiateTrackChange ("LEFT");
				} else {
					policeAsOpponent.InitiateTrackChange ("RIGHT");
				}
			}
		}
    }
}
