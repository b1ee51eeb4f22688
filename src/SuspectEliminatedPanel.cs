/*
 * Hides its panel with an exit animation: RemoveAnim plays the bg TweensUI remove tween and, 0.3
 * seconds later, deactivates the GameObject.
 */
using UnityEngine;
using System.Collections;


public class SuspectEliminatedPanel : MonoBehaviour
{
    public GameObject bg;
    void Start()
    {

    }
    void OnEnable()
    {

    }

    public void RemoveAnim()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(StartRemoveAnim());
        }
    }

    IEnumerator StartRemoveAnim()
    {
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }

}
