/*
 * Routes the opponent selection screen's buttons to the shared MultiplayerManager instance, which
 * starts a quick game, opens an invite screen or leaves the room.
 */
using UnityEngine;

public class OpponentSelectionScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    public void SignOut() {
    }

    public void InvitationsButtonPressed()
    {
    }

    public void PlayWithGoogleFriendsButtonPressed()
    {
        Debug.Log("PlayWithFriendsPressed");
        MultiplayerManager.instance.CreateQuickGameWithInviteScreen();
    }

    /// <summary>
    /// Opens the same invite flow as the Google friends button.
    /// </summary>
    public void PlayWithFacebookFriendsButtonPressed()
    {
        MultiplayerManager.instance.CreateQuickGameWithInviteScreen();
    }

    public void RandomOpponentButtonPressed()
    {
        MultiplayerManager.instance.CreateQuickGame_PoliceChase();
    }

    public void BackButtonPressed() {
        MultiplayerManager.instance.LeaveRoom();
    }
}
