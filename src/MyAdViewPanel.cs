/*
 * Forwards the ad panel's click and cancel events to the MyCustomAdManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAdViewPanel : MonoBehaviour {

	private Image adImage;

	public MyAdViewPanel(){

	}
	// Use this for initialization
	void Start () {
		adImage = GetComponent<Image>();
	}
	
	public void MyAdClicked(){
		MyCustomAdManager.instance.MyAdClicked();
	}

	public void MyAdCancelled(){
		MyCustomAdManager.instance.MyAdCancelled();
	}
}
