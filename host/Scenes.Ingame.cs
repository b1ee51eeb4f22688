// The Ingame scene: GamePlayController, UIControl, their panels and the prefabs they instantiate.
using UnityEngine;

public static partial class Scenes
{
    static void Ingame()
    {
    }
}
