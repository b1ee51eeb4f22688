/*
 * Stops the linked traffic car at once when a Player enters, and brakes it for traffic or
 * Opponent.
 */
using UnityEngine;

public class TrafficCarBrakeCollider : MonoBehaviour
{
	public trafficCar car;

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag.Equals ("Player")) {

			car.StopCarImmediately ();

		} else if (c.gameObject.tag.Equals ("TrafficCar_Sedan")||c.gameObject.tag.Equals ("Opponent")) {

			car.ApplyBrakes();
		}
	}
}
