using UnityEngine;

// This script is taken and modified from the main gameplay car controller.
// Here, this script is only to control the upper arrow's up and down movement

public class TaxiUpperArrowAnimation : MonoBehaviour
{
	private Transform myTransform; // transform of this object

	void OnEnable()
	{
		myTransform = transform;
	}

	/// <summary>
	/// Height swings between 6 and 7 with one full cycle per second, while x and z are kept.
	/// </summary>
	void Update()
	{
		//Up and down
		myTransform.localPosition = new Vector3(myTransform.localPosition.x, 6f+Mathf.PingPong(Time.time*2, 1), myTransform.localPosition.z);
	}
}
