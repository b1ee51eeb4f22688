/*
 * Holds the shared right-arrow flag true while the pointer is down on this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RightArrowInput : EventTrigger {

	public override void OnPointerDown (PointerEventData data) {
		GamePlayController.isRightArrowButtonPressed = true;
	}
	public override void OnPointerUp (PointerEventData data) {
		GamePlayController.isRightArrowButtonPressed = false;
	}
}
