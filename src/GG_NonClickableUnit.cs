/*
 * Follows the same registration flow as the clickable unit but has no click handler. Any branded
 * texture the agent returns becomes the Image's sprite, and disabling unregisters the object.
 */
using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;


public class GG_NonClickableUnit : MonoBehaviour
{
    public string nonClickableAdUnitId; 
    public Texture2D defaultTexture;
   
    // Use this for initialization
    void OnEnable()
    {
        GreedyGameAgent.Instance.registerGameObject(this.gameObject, defaultTexture, nonClickableAdUnitId, delegate (string unitID, Texture2D brandedTexture) {
            if (brandedTexture)
            {
                // The sprite covers the full texture, with its pivot at the bottom-left corner
                // (Vector2.zero).
                Sprite mySprite = Sprite.Create(brandedTexture, new Rect(0, 0, brandedTexture.width, brandedTexture.height), Vector2.zero);
                GetComponent<Image>().sprite = mySprite;
            }
        });

    }

     
    void OnDisable()
    {
        GreedyGameAgent.Instance.unregisterGameObject(this.gameObject);
    }
}
