using UnityEngine;

/// <summary>
/// Persistent manager of online police-chase matches: this player's role, the opponent's last
/// position, and the room calls made by the bet, opponent and waiting screens. Only what its
/// callers need to build is here; the room service itself is the multiplayer work still to come,
/// so for now no room is made and nothing is sent.
/// </summary>
public class MultiplayerManager : MonoBehaviour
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

    private bool isSignedIn;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    public bool IsGPGSReadyToUse()
    {
        return isSignedIn;
    }

    public void CreateQuickGame_PoliceChase()
    {
    }

    public void CreateQuickGameWithInviteScreen()
    {
    }

    public void SendPosition(float posX, float distanceTravelled)
    {
    }

    public void SendData(byte[] data)
    {
    }

    public void LeaveRoom()
    {
        opponentCarTransformPosX = 0f;
        opponentCarDistanceTravelled = 0f;
    }
}
