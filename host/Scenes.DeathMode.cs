// The Ingame scene's death-mode part: the death-mode prefabs, the fire buttons and the weapons panel.
using UnityEngine;

public static partial class Scenes
{
    static void DeathMode(GamePlayController gpc, Transform hud)
    {
    }
}
