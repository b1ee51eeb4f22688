/*
 * Used for 3D objects: the branded texture goes into the assigned material's main texture instead
 * of a UI sprite. It registers in OnEnable and unregisters in OnDisable.
 */
using UnityEngine;
using GreedyGame.Runtime;

public class GG_NonClickableUnit_3D : MonoBehaviour
{
    public string nonClickableAdUnitId;
    public Texture2D defaultTexture;
    public Material material;
   
    // Use this for initialization
    void OnEnable()
    {
        GreedyGameAgent.Instance.registerGameObject(this.gameObject, defaultTexture, nonClickableAdUnitId, delegate (string unitID, Texture2D brandedTexture) {
            if (brandedTexture) {
                // Every renderer sharing this Material instance shows the new texture.
                material.mainTexture = brandedTexture;
            }
        });
    }

    void OnDisable()
    {
        GreedyGameAgent.Instance.unregisterGameObject(this.gameObject);
    }
}
