/*
 * Keeps the shared UIControl.isBrakesOn flag true only while the pointer is pressed on this UI
 * element. During the press its Image is tinted grey, and on release it goes back to white.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BrakePointerListener : EventTrigger {
	private Image image;

    private void OnEnable()
    {
		image = GetComponent<Image> ();
    }

    public override void OnPointerDown(PointerEventData data)
    {
		UIControl.isBrakesOn = true;
		image.color = new Color (2.0f / 3.0f, 2.0f / 3.0f, 2.0f / 3.0f, 1.0f);
    }

	public override void OnPointerUp(PointerEventData data) 
	{
		UIControl.isBrakesOn = false;
		image.color = Color.white;
	}
}
