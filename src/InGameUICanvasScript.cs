/*
 * Copies this canvas's rect width and height into GeneralManager each time the object is enabled.
 */
using UnityEngine;

public class InGameUICanvasScript : MonoBehaviour
{
    void OnEnable()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        GeneralManager.instance.canvasUIRectWidth = rectTransform.rect.width;
        GeneralManager.instance.canvasUIRectHeight = rectTransform.rect.height;
    }
}
