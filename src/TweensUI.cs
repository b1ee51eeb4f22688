/*
 * Slides a UI Image into its laid-out anchored position when enabled, and after PlayRemoveAnim
 * slides it back out, moving it by hand each frame. Awake records the resting anchoredPosition.
 * OnEnable places the image one canvas width away on the side chosen by buttonTween and sets
 * startInAnim, and Update then closes that gap linearly over 0.3 seconds. PlayRemoveAnim sets
 * startOutAnim and resets the shared elapsedTime clock, and Update uses it to run the reverse
 * motion from rest toward the off-screen point.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweensUI : MonoBehaviour
{
	/// <summary>
	/// Picks the side the image enters from, and the out-slide moves back toward the same side.
	/// </summary>
	public enum TweensUIbuttons
	{
		SLIDE_FROM_LEFT,
		SLIDE_FROM_RIGHT,
		SLIDE_FROM_TOP,
		SLIDE_FROM_BOTTOM
	}

	[HideInInspector]
	public Image image;

	private bool startInAnim;

	private bool startOutAnim;

	private const float animInTime = 0.3f;

	private const float animOutTime = 0.3f;

	public TweensUIbuttons buttonTween;

	/// <summary>
	/// Resting anchoredPosition captured once in Awake, so layout changes made after Awake are not
	/// picked up by later slides.
	/// </summary>
	private Vector2 actualAnchoredPos;

	private iTween.EaseType easeType = iTween.EaseType.linear;

	/// <summary>
	/// Off-screen anchoredPosition chosen in OnEnable, where the in-slide starts and the out-slide
	/// is finally placed.
	/// </summary>
	private Vector3 dummyAnimPos;

	private const float constFactor = 1f;

	/// <summary>
	/// Seconds since the current slide began, shared by both slides and reset to zero by OnEnable
	/// and PlayRemoveAnim.
	/// </summary>
	private float elapsedTime;

	private void Awake()
	{
		image = GetComponent<Image>();
		actualAnchoredPos = image.rectTransform.anchoredPosition;
	}

	private void OnEnable()
	{
		startOutAnim = false;
		startInAnim = false;
		elapsedTime = 0f;
		switch (buttonTween)
		{
		case TweensUIbuttons.SLIDE_FROM_LEFT:
			// Starts one canvas width left of rest, e.g. rest x 0 and width 800 gives x -800.
			// GeneralManager.instance must exist before this object is enabled.
			image.rectTransform.anchoredPosition = new Vector3(actualAnchoredPos.x - GeneralManager.instance.canvasUIRectWidth * 1f, actualAnchoredPos.y);
			dummyAnimPos = image.rectTransform.anchoredPosition;
			elapsedTime = 0f;
			startInAnim = true;
			break;
		case TweensUIbuttons.SLIDE_FROM_RIGHT:
			image.rectTransform.anchoredPosition = new Vector3(actualAnchoredPos.x + GeneralManager.instance.canvasUIRectWidth * 1f, actualAnchoredPos.y);
			dummyAnimPos = image.rectTransform.anchoredPosition;
			elapsedTime = 0f;
			startInAnim = true;
			break;
		case TweensUIbuttons.SLIDE_FROM_TOP:
			// Vertical slides also use canvasUIRectWidth as their distance, so they travel the
			// canvas width, not its height.
			image.rectTransform.anchoredPosition = new Vector3(actualAnchoredPos.x, actualAnchoredPos.y + GeneralManager.instance.canvasUIRectWidth * 1f);
			dummyAnimPos = image.rectTransform.anchoredPosition;
			elapsedTime = 0f;
			startInAnim = true;
			break;
		case TweensUIbuttons.SLIDE_FROM_BOTTOM:
			image.rectTransform.anchoredPosition = new Vector3(actualAnchoredPos.x, actualAnchoredPos.y - GeneralManager.instance.canvasUIRectWidth * 1f);
			dummyAnimPos = image.rectTransform.anchoredPosition;
			elapsedTime = 0f;
			startInAnim = true;
			break;
		}
	}

	private void Update()
	{
		if (startInAnim)
		{
			switch (buttonTween)
			{
			case TweensUIbuttons.SLIDE_FROM_BOTTOM:
			{
				elapsedTime += Time.deltaTime;
				// Position is the start plus the fraction elapsedTime/0.3 of one canvas width:
				// with width 800 and 0.15 s elapsed, the image is 400 units above its start,
				// halfway home.
				float num = dummyAnimPos.y + elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
				image.rectTransform.anchoredPosition = new Vector2(actualAnchoredPos.x, num);
				// The last frame can overshoot the 0.3 s mark, so the image is set exactly on its
				// resting position instead of the overshot value.
				if (elapsedTime >= 0.3f)
				{
					startInAnim = false;
					image.rectTransform.anchoredPosition = actualAnchoredPos;
				}
				break;
			}
			case TweensUIbuttons.SLIDE_FROM_TOP:
			{
				elapsedTime += Time.deltaTime;
				float num = dummyAnimPos.y - elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
				image.rectTransform.anchoredPosition = new Vector2(actualAnchoredPos.x, num);
				if (elapsedTime >= 0.3f)
				{
					startInAnim = false;
					image.rectTransform.anchoredPosition = actualAnchoredPos;
				}
				break;
			}
			case TweensUIbuttons.SLIDE_FROM_LEFT:
			{
				elapsedTime += Time.deltaTime;
				float num = dummyAnimPos.x + elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
				image.rectTransform.anchoredPosition = new Vector2(num, actualAnchoredPos.y);
				if (elapsedTime >= 0.3f)
				{
					startInAnim = false;
					image.rectTransform.anchoredPosition = actualAnchoredPos;
				}
				break;
			}
			case TweensUIbuttons.SLIDE_FROM_RIGHT:
			{
				elapsedTime += Time.deltaTime;
				float num = dummyAnimPos.x - elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
				image.rectTransform.anchoredPosition = new Vector2(num, actualAnchoredPos.y);
				if (elapsedTime >= 0.3f)
				{
					startInAnim = false;
					image.rectTransform.anchoredPosition = actualAnchoredPos;
				}
				break;
			}
			}
		}
		if (!startOutAnim)
		{
			return;
		}
		switch (buttonTween)
		{
		case TweensUIbuttons.SLIDE_FROM_BOTTOM:
		{
			elapsedTime += Time.deltaTime;
			// Moves down from rest by elapsedTime/0.3 of a canvas width, the mirror of the
			// in-slide that came up from below.
			float num = actualAnchoredPos.y - elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
			image.rectTransform.anchoredPosition = new Vector2(dummyAnimPos.x, num);
			// Once 0.3 s have passed, the image is placed on dummyAnimPos, the off-screen point
			// chosen in OnEnable.
			if (elapsedTime >= 0.3f)
			{
				startInAnim = false;
				image.rectTransform.anchoredPosition = dummyAnimPos;
			}
			break;
		}
		case TweensUIbuttons.SLIDE_FROM_TOP:
		{
			elapsedTime += Time.deltaTime;
			float num = actualAnchoredPos.y + elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
			image.rectTransform.anchoredPosition = new Vector2(dummyAnimPos.x, num);
			if (elapsedTime >= 0.3f)
			{
				startInAnim = false;
				image.rectTransform.anchoredPosition = dummyAnimPos;
			}
			break;
		}
		case TweensUIbuttons.SLIDE_FROM_LEFT:
		{
			elapsedTime += Time.deltaTime;
			float num = actualAnchoredPos.x - elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
			image.rectTransform.anchoredPosition = new Vector2(num, dummyAnimPos.y);
			if (elapsedTime >= 0.3f)
			{
				startInAnim = false;
				image.rectTransform.anchoredPosition = dummyAnimPos;
			}
			break;
		}
		case TweensUIbuttons.SLIDE_FROM_RIGHT:
		{
			elapsedTime += Time.deltaTime;
			float num = actualAnchoredPos.x + elapsedTime / 0.3f * GeneralManager.instance.canvasUIRectWidth * 1f;
			image.rectTransform.anchoredPosition = new Vector2(num, dummyAnimPos.y);
			if (elapsedTime >= 0.3f)
			{
				startInAnim = false;
				image.rectTransform.anchoredPosition = dummyAnimPos;
			}
			break;
		}
		}
	}

	/// <summary>
	/// Starts the out-slide from time zero; dummyAnimPos only holds an off-screen point if OnEnable
	/// has run.
	/// </summary>
	public void PlayRemoveAnim()
	{
		startOutAnim = true;
		elapsedTime = 0f;
	}

	private void OnDisable()
	{
	}
}
