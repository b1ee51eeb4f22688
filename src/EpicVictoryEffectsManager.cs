/*
 * Drives the victory-screen effects by switching pre-built effect GameObjects on and off, with a
 * static instance that other code uses to reach them. Awake caches this object's Camera and raises
 * the first confetti to the camera's full view height. The star effects are placed over a UI
 * element by mapping its position from the gameplay UI camera into this camera's world space. The
 * coin effect runs as a coroutine that shows its object for five seconds.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// Used to create the epic effects animations in Victory screen.
/// This class must be attached to Main Camera
/// </summary>
public class EpicVictoryEffectsManager : MonoBehaviour
{
    /// <summary>
    /// Set in every Awake, so if several instances exist the last one to wake is the one kept.
    /// </summary>
    public static EpicVictoryEffectsManager instance = null;
    public GameObject coinFallingAnimation;
    public GameObject confetti1Animation;
    public GameObject confetti2Animation;
    public GameObject fireworks1Animation;
    public GameObject fireworks2Animation;
    public GameObject starsAnimLeft;
    public GameObject starsAnimRight;
    public Camera uiCam;

    [HideInInspector] public Camera thisCam;
    public Camera uiCam_MainMenu;

    void Awake()
    {
        instance = this;
        thisCam = this.GetComponent<Camera>();
        // orthographicSize is half the visible height, so an orthographic size of 5 puts the
        // confetti at y = 10.
        float camHeight = thisCam.orthographicSize * 2;
        if (confetti1Animation != null)
        {
            confetti1Animation.transform.position = new Vector3(
                confetti1Animation.transform.position.x, camHeight ,
                confetti1Animation.transform.position.z);
        }
    }

    public void EnableStarsAnimation_Left(GameObject go)
    {
        // Goes from world point to screen pixels to viewport (0..1) and then to this camera's
        // world, so the stars line up with the element even though the two cameras differ.
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(
            GeneralManager.instance .gamePlayController .mainUICamera, go.transform.position);
        Vector3 viewportPos = GeneralManager.instance.gamePlayController.mainUICamera.ScreenToViewportPoint(screenPos);

        Vector3 pos = thisCam.ViewportToWorldPoint(viewportPos);

        // Only x and y come from the conversion; z is always set to 0.
        starsAnimLeft.transform.position = new Vector3(
            pos .x, 
            pos .y, 
            0);
        
        starsAnimLeft.SetActive(true);
    }

    public void EnableStarsAnimation_Right(GameObject go)
    {
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(
            GeneralManager.instance.gamePlayController.mainUICamera, go.transform.position);
        Vector3 viewportPos = GeneralManager.instance.gamePlayController.mainUICamera.ScreenToViewportPoint(screenPos);

        Vector3 pos = thisCam.ViewportToWorldPoint(viewportPos);

        starsAnimRight.transform.position = new Vector3(
            pos .x, 
            pos .y,
           0);
        
        starsAnimRight.SetActive(true);
    }

    /// <summary>
    /// Each object is checked for null first, so this can run even when a star object is
    /// unassigned.
    /// </summary>
    public void DisableStarsAnimation()
    {
        if (starsAnimLeft != null)
        {
            starsAnimLeft.SetActive(false);
        }
        if (starsAnimRight != null)
        {
            starsAnimRight.SetActive(false);
        }
    }


    public void EnableFireworks1Animation()
    {
        fireworks1Animation.SetActive(true);
    }

    public void DisableFireworks1Animation()
    {
        if (fireworks1Animation != null)
        {
            fireworks1Animation.SetActive(false);
        }
    }


    public void EnableFireworks2Animation()
    {
        fireworks2Animation.SetActive(true);
    }

    public void DisableFireworks2Animation()
    {
        if (fireworks2Animation != null)
        {
            fireworks2Animation.SetActive(false);
        }
    }

    public void EnableConfetti1Animation()
    {
        confetti1Animation.SetActive(true);
    }

    public void DisableConfetti1Animation()
    {
        if (confetti1Animation != null)
        {
            confetti1Animation.SetActive(false);
        }
    }

    public void EnableConfetti2Animation()
    {
        confetti2Animation.SetActive(true);
    }

    public void DisableConfetti2Animation()
    {
        confetti2Animation.SetActive(false);
    }

    public void StartCoinFallingAnimation()
    {
        // Each call starts its own coroutine, so an earlier call's five-second timer can hide the
        // coins while a later call is still running.
        StartCoroutine(ShowCoinFalllingAnimation());
    }

    IEnumerator ShowCoinFalllingAnimation()
    {
        coinFallingAnimation.SetActive(true);
        // WaitForSeconds uses scaled time, so a changed Time.timeScale changes how long the coins
        // stay visible.
        yield return new WaitForSeconds(5f);
        coinFallingAnimation.SetActive(false);
    }
}
