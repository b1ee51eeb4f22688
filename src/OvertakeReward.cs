/*
 * Fades a TextMesh out over 50 frames each time it is enabled, then deactivates itself.
 */
using UnityEngine;

public class OvertakeReward : MonoBehaviour {

	int counter;
	
	TextMesh textMesh;
	
	Color newColor;

	void Awake()
	{
		textMesh = this.gameObject.GetComponent<TextMesh>();
	}

	void OnEnable()
	{
		newColor = textMesh.color;
		counter = 0;
	}

	void Update () {
		if(counter < 50)
		{
			// Alpha falls from 1 at frame 0 to 0.02 at frame 49, by frame count and not by time.
			newColor.a = (50-counter)/50.0f;
			textMesh.color = newColor;
			counter ++;
		}else
		{
			// Alpha is restored before deactivating, so the next enable starts fully visible.
			newColor.a = 1;
			textMesh.color = newColor;
			counter = 0;
			this.gameObject.SetActive(false);
		}
	}
}
