// Stand-in for the Standard Assets image-effects helper: a distortion pass is a blit, which draws nothing.
using UnityEngine;

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        Graphics.Blit(source, destination, material);
    }
}
