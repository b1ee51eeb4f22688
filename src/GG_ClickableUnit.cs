/*
 * Registers this UI object with the GreedyGame agent while it is enabled. When the callback
 * delivers a texture, the object's Image gets a sprite made from it, and a click opens the
 * engagement window for the unit id. OnDisable unregisters the object, pairing with each
 * registration.
 */
using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;


public class GG_ClickableUnit : MonoBehaviour
{
    public string clickableAdUnitId;
    public Texture2D defaultTexture; 
    // Use this for initialization
    void OnEnable()
    {
        GreedyGameAgent.Instance.registerGameObject(this.gameObject, defaultTexture, clickableAdUnitId, delegate (string unitID, Texture2D brandedTexture)
        {
            // A null or destroyed texture leaves the current sprite unchanged.
            if (brandedTexture)
            {
                Sprite mySprite = Sprite.Create(brandedTexture, new Rect(0, 0, brandedTexture.width, brandedTexture.height), Vector2.zero);
                GetComponent<Image>().sprite = mySprite;
            }
        });
    }

    public void ClickableAdUnitClicked()
    { 
        GreedyGameAgent.Instance.showEngagementWindow(clickableAdUnitId);
    }
    void OnDisable()
    {
        GreedyGameAgent.Instance.unregisterGameObject(this.gameObject);
    }
}
