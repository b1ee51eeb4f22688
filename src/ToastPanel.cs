/*
 * Shows a message by activating the toast image and text and setting the text; Awake publishes
 * this object through a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastPanel : MonoBehaviour {

	public static ToastPanel  instance = null;
	public Text toastText;
	public Image toastImage;

	void AssignText(string tex)
	{
		toastText.text = tex;
	}

	public void ShowToast(string tex)
	{
		toastImage.gameObject.SetActive (true);
		toastText.gameObject.SetActive (true);
		toastText.text = tex;

		Debug.Log ("toastImage");
	}

	void Awake()
	{
		instance = this;
	}

}
