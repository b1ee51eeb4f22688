/*
 * Holds a static nitrous flag on while the button is pressed and greys the button until release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NitrousPointerListener : EventTrigger {

	private Image image;
	
	void OnEnable()
	{
		image = GetComponent<Image>();
	}
	
	public override void OnPointerDown (PointerEventData data)
	{
		GamePlayController.isNitrousOn = true;
		// Grey at 170/255 shows the pressed state; OnPointerUp restores full white.
		image.color = new Color(170.0f/255.0f, 170.0f/255.0f, 170.0f/255.0f, 1);
	}
	
	public override void OnPointerUp (PointerEventData data)
	{
		GamePlayController.isNitrousOn = false;
		image.color = new Color(1, 1, 1, 1);
	}
}
