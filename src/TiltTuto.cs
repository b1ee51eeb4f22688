using UnityEngine;

/// <summary>
/// This is the gameobject that will control the tilt tutorial in the gameplay
/// </summary>
public class TiltTuto : MonoBehaviour {

    #region PUBLIC VARIABLES
	public GameObject description;	// holds the reference to the description of the tilt
	public Vector3 originalScale;
	public GameObject Controller;
	#endregion

	/// <summary>
	/// In tilt steering the tutorial shows only on the first play and is destroyed after that.
	/// Other modes keep the object as placed.
	/// </summary>
	void OnEnable(){
		// this is to play the tilt tutorial once game starts
		if (PlayerPrefs.GetInt ("STEERING_MODE") == 0) {
			if (PlayerPrefs.GetInt ("tiltPlayTimes", 0) < 1) {
				transform.localScale = new Vector3 (1f, 1f, 1f);
				PlayerPrefs.SetInt ("tiltPlayTimes",PlayerPrefs.GetInt ("tiltPlayTimes", 0) + 1);
			} else {
				Destroy (gameObject);
			}
		}

		// Destroy is deferred to the end of the frame, so this still runs after a destroy.
		originalScale = description.transform.localScale;
		// hide the description text of the tilt
		description.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// The description grows from zero over 0.5 s after a 1 s delay, finishing well before the 3 s
	/// destroy.
	/// </summary>
	void Start(){
		// destroy the game object after 3 secs of gameplay start
		Destroy (gameObject, 3f);

		// scale up the description
		iTween.ScaleTo (description, iTween.Hash ("scale", originalScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "delay", 1f));
	}

	void OnDisable(){

	}
}
