using UnityEngine;

/// <summary>
/// Writes into the second element, so the array needs at least two entries.
/// </summary>
public class floatTruncateTest : MonoBehaviour {
	public GUIText[] guiText;
	// Use this for initialization
	void Start () {
		guiText[1].text = string.Empty + 0.3322244f;
	}
	
	// Update is called once per frame
	void Update () {
		// Calling Start here rewrites the label every frame.
		Start();
	}
}
