using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The player's car of the escape mode of other versions of the game. This version has no such mode,
/// so no scene carries it; its static position stays where the player's car sits, at the origin,
/// for the traffic and rocks that measure against it.
/// </summary>
public class playerCarControl : MonoBehaviour
{
    public static Vector3 thisPosition;

    public static event EventHandler gameEnded;

    [HideInInspector]
    public GamePlayController gamePlayController;
    [HideInInspector]
    public float currCarSpeed;
    [HideInInspector]
    public float brakeSpeed;
    public float POWERBOOSTER_CAR_SPEED = 5f;
    [HideInInspector]
    public bool isPowerBoosterOn;
    [HideInInspector]
    public bool isCarBlinking;

    void Update()
    {
        thisPosition = transform.position;
    }

    public void TimeUp()
    {
        GamePlayController.isGameEnded = true;
        if (gameEnded != null)
        {
            gameEnded(null, null);
        }
    }

    public void ReviveGame()
    {
        StartCoroutine(BlinkPlayerCarAfterRevive());
    }

    public IEnumerator BlinkPlayerCarAfterRevive()
    {
        isCarBlinking = true;
        yield return new WaitForSeconds(2f);
        isCarBlinking = false;
    }

    public IEnumerator EnablePowerBooster()
    {
        isPowerBoosterOn = true;
        yield return new WaitForSeconds(5f);
        isPowerBoosterOn = false;
    }
}
