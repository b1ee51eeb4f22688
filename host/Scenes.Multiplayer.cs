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
        // This player's car by role, as in dash mode: the police starts at 0 and the taxi 150 ahead.
        var police = Car("PoliceAsPlayerInMultiplayer", "Player", Vector3.zero);
        var pp = police.AddComponent<PoliceAsPlayer>();
        pp.turnSpeed = 20f;
        pp.carSpeed = 7.5f;
        pp.limits = new[] { -28f, 28f };
        pp.isThisPoliceCar = true;
        police.AddComponent<PlayerCarGeneral>().isThisPoliceInMultiPlayer = true;
        gpc.policeAsPlayerInMultiplayer = police;
        var taxi = Car("TaxiAsPlayerInMultiplayer", "Player", new Vector3(0f, 0f, 150f));
        var tp = taxi.AddComponent<TaxiAsPlayerInMultiplayer>();
        tp.turnSpeed = 20f;
        tp.carSpeed = 6f;
        tp.limits = new[] { -28f, 28f };
        taxi.AddComponent<PlayerCarGeneral>().isThisTaxiInMultiplayer = true;
        gpc.taxiAsPlayerInMultiplayer = taxi;

        // The other player's car, where its messages put it.
        var taxiOpponent = Car("TaxiAsMultiplayerOpponent", "MultiplayerOpponent", new Vector3(0f, 0f, 150f));
        taxiOpponent.layer = LayerMask.NameToLayer("Opponent");
        taxiOpponent.AddComponent<TaxiAsMultiplayerOpponent>().rigidBody = taxiOpponent.GetComponent<Rigidbody>();
        gpc.taxiAsMultiplayerOpponent = taxiOpponent;
        var policeOpponent = Car("PoliceAsMultiplayerOpponent", "MultiplayerOpponent", Vector3.zero);
        policeOpponent.layer = LayerMask.NameToLayer("Opponent");
        policeOpponent.AddComponent<PoliceAsMultiplayerOpponent>().rigidBody = policeOpponent.GetComponent<Rigidbody>();
        gpc.policeAsMultiplayerOpponent = policeOpponent;
    }
}
