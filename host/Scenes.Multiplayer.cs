// The Ingame scene's multiplayer part.
using UnityEngine;

public static partial class Scenes
{
    static void Multiplayer(GamePlayController gpc)
    {
    }
}
