/*
 * Holds the helicopter 40 units above the followed vehicle, at x = 0 with the vehicle's z, and
 * aims its light at the vehicle every frame. vehicleToFollow must be set before the first Update.
 */
using UnityEngine;

public class Helicoptor : MonoBehaviour
{
	private Transform myTransform;
	public Transform lightFromHelicoptorGO;
	[HideInInspector]
	public Transform vehicleToFollow;
	[HideInInspector]
	public bool repositionAgain;

	void OnEnable ()
	{
		myTransform = transform;
		repositionAgain = false;
	}

	void Update ()
	{
		if (!repositionAgain) {
			Vector3	tempPos = new Vector3 (0f, vehicleToFollow.position.y + 40f, vehicleToFollow.position.z);
			myTransform.position = tempPos;
		} else {
			Vector3 destination = new Vector3 (0f, vehicleToFollow.position.y + 40f, vehicleToFollow.position.z);
			// With repositionAgain set, the helicopter eases toward that point instead of
			// snapping. At 50 fps this closes about 1% of the gap per frame (0.02/2). Snapping
			// resumes once the z difference drops below 15.
			myTransform.position = Vector3.Lerp (myTransform.position, destination, Time.deltaTime / 2);
            float diff = vehicleToFollow.position.z - myTransform.position.z;
            if (diff < 15f)
            {
                repositionAgain = false;
            }
		}
		Vector3 lightDirection = Camera.main.transform.position - myTransform.position;
		lightFromHelicoptorGO.LookAt (vehicleToFollow, lightDirection);
	}
}
