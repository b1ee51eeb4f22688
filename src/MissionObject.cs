/*
 * Spins the object and slides it away in local x and z over 200 frames, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class MissionObject : MonoBehaviour {

	Vector3 rotateVect = new Vector3(0, 0, 25);
	
	void OnCollisionEnter(Collision c)
	{
	}

	public void EnableThrowOut()
	{
		StartCoroutine(StartThrowOut());
	}
	
	/// <summary>
	/// Each pass rotates 25 degrees about z, waits a frame, moves 20 units in x and z, and waits
	/// again, so 100 passes shift it 2000 units along each axis.
	/// </summary>
	IEnumerator StartThrowOut()
	{
		int count  = 0;
		
		while(count<100)
		{
			transform.Rotate(rotateVect);
			yield return null;

			transform.localPosition = new Vector3(transform.localPosition.x+20, transform.localPosition.y, transform.localPosition.z+20);
			yield return null;
			count ++;
		}
		Destroy(gameObject);
	}
}
