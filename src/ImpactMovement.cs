using UnityEngine;

public class ImpactMovement : MonoBehaviour {
	private Transform myTransform;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Shifts by the road's Z offset each frame so the effect keeps pace with the road.
		myTransform.Translate(new Vector3 (0f, 0f, LevelMovement.roadMovementZOffset)); 
	}
}
