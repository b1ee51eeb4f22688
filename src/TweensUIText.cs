/*
 * Slides a UI Text in from just beyond one screen edge to its original world position each time it
 * is enabled, handing the motion to iTween.MoveTo for 0.5 seconds with linear easing. Awake caches
 * the start position and rect size once, and OnDisable writes the cached position back into the
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweensUIText : MonoBehaviour
{
	public enum TweensUIbuttons
	{
		SLIDE_FROM_LEFT,
		SLIDE_FROM_RIGHT,
		SLIDE_FROM_TOP,
		SLIDE_FROM_BOTTOM
	}

	[HideInInspector]
	public Text image;

	private const float animTime = 0.5f;

	public TweensUIbuttons buttonTween;

	private float imageWidth;

	private float imageHeight;

	/// <summary>
	/// World position from Awake, used as the tween target on every enable.
	/// </summary>
	private Vector3 startPos;

	private void Awake()
	{
		image = GetComponent<Text>();
		startPos = image.rectTransform.position;
		imageWidth = image.rectTransform.rect.width;
		imageHeight = image.rectTransform.rect.height;
	}

	private void OnEnable()
	{
		switch (buttonTween)
		{
		case TweensUIbuttons.SLIDE_FROM_LEFT:
			// Off-screen points use Screen pixels and the rect size, e.g. a width of 200 starts
			// the text at x -200, fully left of the screen edge.
			image.rectTransform.position = new Vector3(0f - imageWidth, startPos.y, startPos.z);
			iTween.MoveTo(base.gameObject, iTween.Hash("position", startPos, "time", 0.5f, "isLocal", false, "easetype", iTween.EaseType.linear));
			break;
		case TweensUIbuttons.SLIDE_FROM_RIGHT:
			image.rectTransform.position = new Vector3((float)Screen.width + imageWidth, startPos.y, startPos.z);
			iTween.MoveTo(base.gameObject, iTween.Hash("position", startPos, "time", 0.5f, "isLocal", false, "easetype", iTween.EaseType.linear));
			break;
		case TweensUIbuttons.SLIDE_FROM_TOP:
			image.rectTransform.position = new Vector3(startPos.x, (float)Screen.height + imageHeight, startPos.z);
			iTween.MoveTo(base.gameObject, iTween.Hash("position", startPos, "time", 0.5f, "isLocal", false, "easetype", iTween.EaseType.linear));
			break;
		case TweensUIbuttons.SLIDE_FROM_BOTTOM:
			image.rectTransform.position = new Vector3(startPos.x, 0f - imageHeight, startPos.z);
			iTween.MoveTo(base.gameObject, iTween.Hash("position", startPos, "time", 0.5f, "isLocal", false, "easetype", iTween.EaseType.linear));
			break;
		}
	}

	private void OnDisable()
	{
		base.transform.localPosition = startPos;
	}
}
