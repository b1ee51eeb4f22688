/*
 * Keeps an overtake reward flag that is cleared on start and on enable, and a coroutine can clear
 * it again after a two second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrontBoxTrigger : MonoBehaviour
{
    bool overtakeRewardTaken;

    // Use this for initialization
    void Start()
    {
        overtakeRewardTaken = false;
    }

    void OnEnable()
    {
        overtakeRewardTaken = false;
    }

    IEnumerator DisableReward()
    {
        yield return new WaitForSeconds(2f);
        overtakeRewardTaken = false;
    }
}
