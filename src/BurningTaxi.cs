/*
 * Animates a car thrown off the road. Each physics step it slides one unit sideways, moves up by a
 * rising and then falling amount, spins, and moves with the road's z offset. Once it is low enough
 * it only slides, until it deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurningTaxi : MonoBehaviour {
	private float factor;
	private bool goingUp = true;
	float maxHeight = 1.75f;
	private int count=0;
	int leftOrRight = 1; // 0 is Right 1 is left
	Vector3 ve = new Vector3 (20, 20, 20);

    void OnEnable()
    {
		goingUp = true;
		factor = 0;
		count = 0;

		// Range with int arguments returns 1 to 99, so values 51 to 99 pick direction 0, where x
		// increases.
		if(UnityEngine.Random.Range(1, 100) > 50)
        {
			leftOrRight = 0;
        }
        else
        {
			leftOrRight = 1;
        }
    }

	IEnumerator DisableInSomeTime()
	{
		yield return new WaitForSeconds (2.0f);
		gameObject.SetActive (false);
	}

	void FixedUpdate () {
		if (goingUp) {
			factor += 0.1f;
		} else {
			factor -= 0.1f;
		}

		// factor passes 1.75 at 1.8 after 18 steps and then decreases, so the climb slows and
		// becomes a fall once factor goes negative.
		if (factor > maxHeight) {
			goingUp = false;
		}

		// Below a height of 0.75 the car only follows the road, and the 51st such step deactivates
		// it.
		if(transform.position.y < 0.75f)
        {
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z+LevelMovement.roadMovementZOffset);
			count++;
			if(count > 50)
            {
				gameObject.SetActive(false);
            }
        }
        else
        {
			if(leftOrRight == 0)
            {
				transform.position = new Vector3 (transform.position.x+(10.0f/10f), transform.position.y + factor, transform.position.z+LevelMovement.roadMovementZOffset);
            }
            else
            {
				transform.position = new Vector3 (transform.position.x-(10f/10f), transform.position.y + factor, transform.position.z+LevelMovement.roadMovementZOffset);
            }
			transform.Rotate (new Vector3 (3, 3, 3));
        }
	}
}
