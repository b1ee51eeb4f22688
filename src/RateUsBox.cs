/*
 * Places two star effects over marker points of a panel drawn by a UI camera. On enable it waits
 * 0.6 seconds, maps each marker into the effects camera's world space and turns that effect on;
 * disabling the box or calling DisableStars hides both again.
 */
using System.Collections;
using UnityEngine;

public class RateUsBox : MonoBehaviour
{
    public GameObject starsPos1;

    public GameObject starsPos2;

    public Camera uiCam_MainMenu;

    public GameObject starsAnim1;

    public GameObject starsAnim2;

    private void OnEnable()
    {
        StartCoroutine(EnableInSomeTime());
    }

    private void OnDisable()
    {
        starsAnim1.SetActive(false);
        starsAnim2.SetActive(false);
    }

    public void DisableStars()
    {
        starsAnim1.SetActive(false);
        starsAnim2.SetActive(false);
    }

    private IEnumerator EnableInSomeTime()
    {
        yield return new WaitForSeconds(0.6f);
        // The chain goes from world point to pixels, from pixels to 0..1 viewport, then from
        // viewport to the other camera's world space, with z flattened to zero.
        Vector2 rect = RectTransformUtility.WorldToScreenPoint(uiCam_MainMenu, starsPos1.transform.position);
        Vector3 viewPortPos = uiCam_MainMenu.ScreenToViewportPoint(rect);
        Vector3 finalPos = EpicVictoryEffectsManager.instance.thisCam.ViewportToWorldPoint(viewPortPos);
        starsAnim1.transform.position = new Vector3(finalPos.x, finalPos.y, 0f);
        starsAnim1.SetActive(true);
        rect = RectTransformUtility.WorldToScreenPoint(uiCam_MainMenu, starsPos2.transform.position);
        viewPortPos = uiCam_MainMenu.ScreenToViewportPoint(rect);
        finalPos = EpicVictoryEffectsManager.instance.thisCam.ViewportToWorldPoint(viewPortPos);
        starsAnim2.transform.position = new Vector3(finalPos.x, finalPos.y, 0f);
        starsAnim2.SetActive(true);
    }
}
