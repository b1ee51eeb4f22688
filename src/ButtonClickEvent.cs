/*
 * Tags a GameObject with one of three button identifiers; nothing runs at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickEvent : MonoBehaviour {

	public enum ButtonId {AdColonyButton,FacebookShare,FacebookInvite};
	public ButtonId id;

	// Use this for initialization
	void Start () {
		
	}
}
