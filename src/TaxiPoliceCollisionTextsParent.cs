/*
 * Gathers the Text children of this object at Awake and hands them out in round-robin order; each
 * call activates the next text and moves it to where a world point appears on screen through the
 * gameplay camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaxiPoliceCollisionTextsParent : MonoBehaviour
{
    private int index;

    private List<Text> TaxiPoliceCollisionTexts = new List<Text>();

    public static TaxiPoliceCollisionTextsParent instance = null;

    private void Start()
    {
    }

    private void Awake()
    {
        instance = this;
        for (int i = 0; i < base.gameObject.transform.childCount; i++)
        {
            TaxiPoliceCollisionTexts.Add(base.transform.GetChild(i).GetComponent<Text>());
        }
    }

    public void ShowNextTaxiPoliceCollisionText(Vector3 pos)
    {
        TaxiPoliceCollisionTexts[index].gameObject.SetActive(true);
        TaxiPoliceCollisionTexts[index].rectTransform.position = GeneralManager.instance.gamePlayController.main3DCamera.WorldToScreenPoint(pos);
        // The index wraps to 0 after the last child, so with three texts the order is 0, 1, 2, 0,
        // reusing the oldest label.
        index++;
        if (index >= TaxiPoliceCollisionTexts.Count)
        {
            index = 0;
        }
    }
}
