using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent manager of online police-chase matches through Google Play Games: sign-in, the room
/// made by the bet, opponent and waiting screens, this player's role, and the opponent's last
/// position and health as its messages bring them. A connected room starts the match; leaving the
/// Ingame scene, or the opponent leaving, ends the room.
/// </summary>
public class MultiplayerManager : MonoBehaviour, RealTimeMultiplayerListener
{
    public static MultiplayerManager instance;

    public enum MultiplayerModeType
    {
        POLICE_AS_PLAYER, TAXI_AS_PLAYER
    }

    [HideInInspector]
    public MultiplayerModeType currentMultiplayerRole = MultiplayerModeType.POLICE_AS_PLAYER;
    [HideInInspector]
    public float opponentCarTransformPosX;
    [HideInInspector]
    public float opponentCarDistanceTravelled;

    // The game variant a room is made for: the police chase.
    const uint VARIANT_POLICE_CHASE = 1;

    private bool isSignedIn;
    private bool isRoomConnected;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        PlayGamesPlatform.Activate();
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public bool IsGPGSReadyToUse()
    {
        return isSignedIn;
    }

    // Signs in first when needed; a failed sign-in makes no room.
    void SignInThen(Action createRoom)
    {
        if (isSignedIn)
        {
            createRoom();
            return;
        }
        PlayGamesPlatform.Instance.Authenticate(success =>
        {
            isSignedIn = success;
            if (success)
                createRoom();
        });
    }

    public void CreateQuickGame_PoliceChase()
    {
        SignInThen(() => PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, VARIANT_POLICE_CHASE, this));
    }

    public void CreateQuickGameWithInviteScreen()
    {
        SignInThen(() => PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(1, 1, VARIANT_POLICE_CHASE, this));
    }

    // 'P', then x and distance as two floats.
    public void SendPosition(float posX, float distanceTravelled)
    {
        byte[] data = new byte[9];
        data[0] = (byte)'P';
        BitConverter.GetBytes(posX).CopyTo(data, 1);
        BitConverter.GetBytes(distanceTravelled).CopyTo(data, 5);
        SendData(data);
    }

    public void SendData(byte[] data)
    {
        if (isRoomConnected)
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, data);
    }

    public void LeaveRoom()
    {
        isRoomConnected = false;
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        opponentCarTransformPosX = 0f;
        opponentCarDistanceTravelled = 0f;
    }

    /// <summary>
    /// Both sides list the participants in the same order: the first drives the police and the
    /// other the taxi. The match then loads as the menu loads a level.
    /// </summary>
    public void OnRoomConnected(bool success)
    {
        if (!success)
            return;
        isRoomConnected = true;
        RealTimeClient realTime = PlayGamesPlatform.Instance.RealTime;
        if (realTime.GetConnectedParticipants()[0].ParticipantId == realTime.GetSelf().ParticipantId)
        {
            currentMultiplayerRole = MultiplayerModeType.POLICE_AS_PLAYER;
            MainMenuNew.currentHuntMode = MainMenuNew.HuntModeType.POLICE_AS_PLAYER;
        }
        else
        {
            currentMultiplayerRole = MultiplayerModeType.TAXI_AS_PLAYER;
            MainMenuNew.currentHuntMode = MainMenuNew.HuntModeType.TAXI_AS_PLAYER;
        }
        Debug.Log("Room connected: " + currentMultiplayerRole);
        MainMenuNew.currentMainGameMode = MainMenuNew.MainGameMode.DASH_MODE;
        MainMenuNew.currentSubGameMode = MainMenuNew.SubGameMode.MULTIPLAYER;
        FindObjectOfType<MainMenuNew>().StartLoading();
    }

    public void OnLeftRoom()
    {
        Debug.Log("Left the room");
    }

    public void OnPeersDisconnected(string[] participantIds)
    {
        Debug.Log("Opponent left the room");
        LeaveRoom();
    }

    // 'H' carries the opponent's health out of 100: the taxi's as it keeps it, the police's as a share of its start.
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        if (data[0] == (byte)'P')
        {
            opponentCarTransformPosX = BitConverter.ToSingle(data, 1);
            opponentCarDistanceTravelled = BitConverter.ToSingle(data, 5);
        }
        else if (data[0] == (byte)'H')
        {
            TaxiAsMultiplayerOpponent taxi = FindObjectOfType<TaxiAsMultiplayerOpponent>();
            PoliceAsMultiplayerOpponent police = FindObjectOfType<PoliceAsMultiplayerOpponent>();
            if (taxi != null)
                taxi.health = data[1];
            if (police != null)
                police.health = data[1];
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (isRoomConnected && scene.name != "Ingame")
            LeaveRoom();
    }
}
