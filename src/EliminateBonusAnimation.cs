/*
 * Pop-and-fade effect for a Text. Each enable restores the stored start position and full alpha,
 * punches the scale with iTween, and lowers alpha a fixed step per frame, optionally drifting up,
 * until the text is invisible and the object deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EliminateBonusAnimation : MonoBehaviour {

    Text txt;

    public float animTime = 1.5f;

    [HideInInspector] public float alphaReduceFactor = 0.0025f;

    [HideInInspector] public float scaleFactor = 2f;

    float moveOffset = 8f;

    public bool enableMoveUp = false;

    Vector2 actualPos;

    RectTransform myRectTransform;

    void Awake()
    {
        myRectTransform = GetComponent<RectTransform>();
        // Captured once, so every replay starts from the same spot even after the text has moved
        // up.
        actualPos = myRectTransform.anchoredPosition;
    }




    void OnEnable()
    {
        myRectTransform.anchoredPosition = actualPos;
        txt = GetComponent<Text>();
        txt.color = new Color(txt.color.r,txt.color.g,txt.color.b,1);
        StartCoroutine(StartFadeOut());
    }

    IEnumerator StartFadeOut()
    {
        iTween.PunchScale(gameObject, new Vector3(scaleFactor, scaleFactor, scaleFactor), animTime);
        float alpha = 1f;
        while (txt.color.a > 0)
        {
            yield return null;

            // The step is per frame, not per second: at 0.0025 it takes 400 frames, about 6.7
            // seconds at 60 fps. With enableMoveUp, the text rises 8 units on each of those
            // frames.
            alpha -= alphaReduceFactor;
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, alpha);
            if (enableMoveUp)
            {
                myRectTransform.anchoredPosition = new Vector2(myRectTransform.anchoredPosition.x, myRectTransform.anchoredPosition.y + moveOffset);
            }
        }
        // txt is on this same object, so this deactivates the effect itself.
        txt.gameObject.SetActive(false);
    }
}
