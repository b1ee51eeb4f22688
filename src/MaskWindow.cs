using UnityEngine;
using UnityEngine.UI;

public class MaskWindow : MonoBehaviour {
	private bool enableRemove;

	public Image image;
	void Awake(){
		image = GetComponent<Image>();
	}
	// Use this for initialization
	void OnEnable () {
		// Reset on every enable, so a reshown overlay starts without pending removal.
		enableRemove = false;
	}

	public void RemoveAnim() {
		enableRemove = true;
	}
	// Update is called once per frame
	void Update () {
		if (enableRemove) {
		}
	}
}
