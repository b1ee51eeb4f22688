// The multiplayer parts of the scenes: the bet, opponent and waiting screens in MainMenu; the multiplayer cars in Ingame.
using UnityEngine;

public static partial class Scenes
{
    static void MultiplayerMenu(MainMenuNew menu)
    {
        var bet = Node("BetSelectionScreen", menu.transform, false).AddComponent<BetSelection>();
        Link(bet, "modeSelectionScreen", menu.mainMenuPanel);
        Link(bet, "getCashPanel", menu.freeCoinsPanel);
        Node("OpponentSelectionScreen", menu.transform, false).AddComponent<OpponentSelectionScreen>();
        Node("OpponentWaitingScreen", menu.transform, false).AddComponent<OpponentWaitingScreen>();
    }

    static void Multiplayer(GamePlayController gpc)
    {
    }
}
