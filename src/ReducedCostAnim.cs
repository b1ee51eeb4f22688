/*
 * Plays a floating text that rises and fades out one step per fixed update, then deactivates
 * itself. Each enable restarts it from the position captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReducedCostAnim : MonoBehaviour {

	Vector3 originalPos;
	bool startAnimation;
	public Text txt;
	float movement;

	RectTransform rectTransform;
	Color myColor;
	float alpha = 1f;
	[HideInInspector]
	public float alphaDecrement = 0.001f;
	[HideInInspector]
	public float divisionFactor = 300f;

	void Awake(){
		originalPos = txt.rectTransform.position;
		rectTransform = txt.rectTransform;
		rectTransform.localScale = new Vector3 (1, 1, 1);
	}

	void OnEnable(){
		// This overrides the field's default on every enable. At 0.025 per step, alpha runs out
		// after about 40 fixed updates.
		alphaDecrement = 0.025f;
		startAnimation = true;
		myColor = txt.color;
		alpha = 1f;
		rectTransform.position = originalPos;
		// The rise per step scales with screen height, e.g. 1080 / 300 = 3.6 pixels.
		movement = Screen.height / divisionFactor;
	}

	void FixedUpdate () {
		if (startAnimation) {
			alpha -= alphaDecrement;
			if (alpha > 0) {
				txt.color = new Color (myColor.r, myColor.g, myColor.b, alpha);
				rectTransform.position = new Vector3 (rectTransform.position.x, rectTransform.position.y + movement, rectTransform.position.z);
			} else {
				rectTransform.position = originalPos;
				startAnimation = false;
				this.gameObject.SetActive (false);
			}
		}
	}
}
