/*
 * A back button that leaves the multiplayer room and hides the screen.
 */
using UnityEngine;

public class OpponentWaitingScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void BackButtonPressed()
	{
		MultiplayerManager.instance.LeaveRoom();
		this.gameObject.SetActive(false);
	}
}
