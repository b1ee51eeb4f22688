/*
 * Logs the entered text and whether its lowercased form equals one fixed code; nothing else
 * happens on either result.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromocodeCheck : MonoBehaviour {
	public Text	inputText;
	// Use this for initialization
	void  Start (){
	
	}
	
	public void PromocodeCheck1 () {
		Debug.Log ("PromocodeCheck:" + inputText.text);
		if (inputText.text.ToLower () == "promo2015" || inputText.text.ToLower () == "promo2015")
			Debug.Log ("Promocode correct");
		else
			Debug.Log ("Promocode incorrect");
	}
}
