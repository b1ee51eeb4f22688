/*
 * Draws a minimap of the chase. Each frame it maps the player's and the opponent's world positions
 * onto the road image and moves two car icons to match. The scripts that supply those positions
 * depend on the sub-game mode from MainMenuNew and, in multiplayer, on the local role from
 * MultiplayerManager. On enable it stays visible only for multiplayer, or for taxi hunt mode in
 * the endless or unset sub-modes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChaseModeRodView : MonoBehaviour {

	public Image playerCar; // x->width y->height
	public Image opponentCar; // x->width y->height
	public Image roadView;

	void OnEnable()
	{
		// Endless dash, endless death and NONE share one rule: the map stays visible only when the
		// hunt mode is TAXI_AS_PLAYER.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE
			|| MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.NONE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE) {
			if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.NONE) {
				this.gameObject.SetActive (false);
			} else if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.TAXI_AS_PLAYER){
				this.gameObject.SetActive (true);
			} else {
				this.gameObject.SetActive (false);
			}
		}
		else if(MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
		{
			this.gameObject.SetActive (true);
		}
		else
		{
			this.gameObject.SetActive (false);
		}
	}

	void Start()
	{
		// Logs the road image's size, because its rect width and height set the icon ranges used
		// in Update.
		Debug.Log (("roadView:") + roadView.rectTransform.rect.width + ":" + roadView.rectTransform.rect.height);	
	}

	/// <summary>
	/// Clamps value into [from1, to1] and maps it linearly onto [from2, to2], so a position outside
	/// the world range pins the icon to the edge. For example, 15 in [-30, 30] mapped onto [-95,
	/// 95] gives 45/60 × 190 − 95 = 47.5.
	/// </summary>
	public float Remap(float value, float from1, float to1, float from2, float to2)
	{
		if (value < from1) {
			value = from1;
		}

		if (value > to1) {
			value = to1;
		}

		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}

	void Update () {
		
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE
			|| MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.NONE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE) {
			
			float playerPosX = TaxiAsPlayer.thisPosition.x;
			float playerPosY = TaxiAsPlayer.thisPosition.y;
			// World x from -30 to 30 spans the road width minus 5 on each side, which keeps the
			// icons inside the image. World -500 to 500 spans the full height.
			float playerImageX = Remap(playerPosX, -30f, 30f, -roadView.rectTransform.rect.width / 2f+5f, roadView.rectTransform.rect.width / 2f - 5f);
			// The player icon's vertical position comes from its y coordinate, while the opponent
			// icon's comes from z.
			float playerImageY = Remap(playerPosY, -500f, 500f, -roadView.rectTransform.rect.height / 2f, roadView.rectTransform.rect.height / 2f);
			playerCar.rectTransform.localPosition = new Vector3(playerImageX, playerImageY, playerCar.rectTransform.localPosition.z);

			float opponentPosX = PoliceAsOpponent.thisPosition.x;
			float opponentPosY = PoliceAsOpponent.thisPosition.z;
			float opponentImageX = Remap(opponentPosX, -30f, 30f, -roadView.rectTransform.rect.width / 2f+5f, roadView.rectTransform.rect.width / 2f - 5f);
			float opponentImageY = Remap(opponentPosY, -500f, 500f, -roadView.rectTransform.rect.height / 2f, roadView.rectTransform.rect.height / 2f);
			opponentCar.rectTransform.localPosition = new Vector3(opponentImageX, opponentImageY, opponentCar.rectTransform.localPosition.z);
		}
		else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
		{
			// The TAXI_AS_PLAYER role drives the taxi against a police opponent; the other role swaps the
			// pair.
			if (MultiplayerManager.instance.currentMultiplayerRole == MultiplayerManager.MultiplayerModeType.TAXI_AS_PLAYER)
			{
				// The mapping is the same as in the single-player branch; only the position
				// sources change with the role.
				float playerPosX = TaxiAsPlayer.thisPosition.x;
				float playerPosY = TaxiAsPlayer.thisPosition.y;
				float playerImageX = Remap(playerPosX, -30f, 30f, -roadView.rectTransform.rect.width / 2f + 5f, roadView.rectTransform.rect.width / 2f - 5f);
				float playerImageY = Remap(playerPosY, -500f, 500f, -roadView.rectTransform.rect.height / 2f, roadView.rectTransform.rect.height / 2f);
				playerCar.rectTransform.localPosition = new Vector3(playerImageX, playerImageY, playerCar.rectTransform.localPosition.z);

				float opponentPosX = PoliceAsMultiplayerOpponent.thisPosition.x;
				float opponentPosY = PoliceAsMultiplayerOpponent.thisPosition.z;
				float opponentImageX = Remap(opponentPosX, -30f, 30f, -roadView.rectTransform.rect.width / 2f + 5f, roadView.rectTransform.rect.width / 2f - 5f);
				float opponentImageY = Remap(opponentPosY, -500f, 500f, -roadView.rectTransform.rect.height / 2f, roadView.rectTransform.rect.height / 2f);
				opponentCar.rectTransform.localPosition = new Vector3(opponentImageX, opponentImageY, opponentCar.rectTransform.localPosition.z);
			}
			else
            {
				// In the other role the police car is the local player and the taxi is the remote
				// opponent.
				float playerPosX = PoliceAsPlayer.thisPosition.x;
				float playerPosY = PoliceAsPlayer.thisPosition.y;
				float playerImageX = Remap(playerPosX, -30f, 30f, -roadView.rectTransform.rect.width / 2f + 5f, roadView.rectTransform.rect.width / 2f - 5f);
				float playerImageY = Remap(playerPosY, -500f, 500f, -roadView.rectTransform.rect.height / 2f, roadView.rectTransform.rect.height / 2f);
				playerCar.rectTransform.localPosition = new Vector3(playerImageX, playerImageY, playerCar.rectTransform.localPosition.z);

				float opponentPosX = TaxiAsMultiplayerOpponent.thisPosition.x;
				float opponentPosY = TaxiAsMultiplayerOpponent.thisPosition.z;
				float opponentImageX = Remap(opponentPosX, -30f, 30f, -roadView.rectTransform.rect.width / 2f + 5f, roadView.rectTransform.rect.width / 2f - 5f);
				float opponentImageY = Remap(opponentPosY, -500f, 500f, -roadView.rectTransform.rect.height / 2f, roadView.rectTransform.rect.height / 2f);
				opponentCar.rectTransform.localPosition = new Vector3(opponentImageX, opponentImageY, opponentCar.rectTransform.localPosition.z);
			}
		}
	}
}
