using UnityEngine;

/// <summary>
/// Swings a UI element left and right around its starting anchored position.
/// </summary>
public class ArrowMovement : MonoBehaviour {
	RectTransform rectTransform;
	private Vector3 originalPos;
	// Use this for initialization
	void Awake () {
		rectTransform = GetComponent<RectTransform>();
		originalPos = rectTransform.anchoredPosition;
	}

	// Update is called once per frame
	void Update () {
		// PingPong(t*100, 50) - 25 moves between -25 and +25 pixels, at 100 pixels per second, one
		// full swing per second.
		rectTransform.anchoredPosition = new Vector3 (originalPos.x + (Mathf.PingPong(Time.time*100, 50)-25),rectTransform.anchoredPosition.y);
	}
}
