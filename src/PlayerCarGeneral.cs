/*
 * Sits on a player car and forwards to one concrete car controller, chosen by whichever of the
 * inspector flags is set. Start finds that controller and hands it gamePlayController, so that
 * field must be assigned before Start runs. Update copies the controller's speed, power-booster
 * and blink state into this component's public fields each frame, so other code can read them
 * without knowing the car type. The flags are tested in a fixed order, so if several are set the
 * first one in that order wins.
 */
using UnityEngine;

public class PlayerCarGeneral : MonoBehaviour {
	/// <summary>
	/// Copied from the chosen controller in Update.
	/// </summary>
	[HideInInspector]
	public bool isCarBlinking;
	public bool isThisGeneral;
	public bool isThisPoliceAsPlayer;
	public bool isThisPoliceAsPlayer_DeathMode;
	public bool isThisPoliceAsPlayer_DeathMode_DoubleAttack;
	public bool isThisPoliceInMultiPlayer;
	public bool isThisTaxiAsPlayer;
	public bool isThisTaxiInMultiplayer;
	/// <summary>
	/// Only the field matching the set flag is filled in Start; the other controller fields stay
	/// null.
	/// </summary>
	private playerCarControl playerCarSedan;
	private PoliceAsPlayer playerCarPolice;
	private PoliceAsPlayer_DeathMode playerCarPolice_DeathMode;
	private PoliceAsPlayer_DeathMode_DoubleAttack playerCarPolice_DeathMode_DoubleAttack;
	private PoliceAsPlayer playerCarPoliceInMultiplayer;
	private TaxiAsPlayerInMultiplayer taxiCarPoliceInMultiplayer;
	private TaxiAsPlayer taxiAsPlayer;

	[HideInInspector]
	public float currCarSpeed;

	[HideInInspector]
	public float brakeSpeed;
	[HideInInspector]
	public float POWERBOOSTER_CAR_SPEED;
	[HideInInspector]
	public bool isPowerBoosterOn;

	[HideInInspector]
	public GamePlayController gamePlayController;


	// Use this for initialization
	void Start () 
	{
		if(this.isThisGeneral)
		{
			playerCarSedan = this.gameObject.GetComponent<playerCarControl>();
			playerCarSedan.gamePlayController = gamePlayController;
		}else if(this.isThisPoliceAsPlayer)
		{
			// Police and multiplayer kinds are assigned only if the component is present, while
			// the sedan and single-player taxi are used directly.
			if(this.gameObject.GetComponent<PoliceAsPlayer>() != null){
				playerCarPolice = this.gameObject.GetComponent<PoliceAsPlayer>();
				playerCarPolice.gamePlayController = gamePlayController;
			}
		}else if(this.isThisPoliceAsPlayer_DeathMode)
		{
			if(this.gameObject.GetComponent<PoliceAsPlayer_DeathMode>() != null){
				playerCarPolice_DeathMode = this.gameObject.GetComponent<PoliceAsPlayer_DeathMode>();
				playerCarPolice_DeathMode.gamePlayController = gamePlayController;
			}
		}else if(this.isThisPoliceAsPlayer_DeathMode_DoubleAttack)
		{
			if(this.gameObject.GetComponent<PoliceAsPlayer_DeathMode_DoubleAttack>() != null){
				playerCarPolice_DeathMode_DoubleAttack = this.gameObject.GetComponent<PoliceAsPlayer_DeathMode_DoubleAttack>();
				playerCarPolice_DeathMode_DoubleAttack.gamePlayController = gamePlayController;
			}
		}else if(this.isThisTaxiAsPlayer)
		{
			taxiAsPlayer = this.gameObject.GetComponent<TaxiAsPlayer>();
			taxiAsPlayer.gamePlayController = gamePlayController;
		}else if(this.isThisPoliceInMultiPlayer)
		{
			if(this.gameObject.GetComponent<PoliceAsPlayer>() != null){
				playerCarPoliceInMultiplayer = this.gameObject.GetComponent<PoliceAsPlayer>();
				playerCarPoliceInMultiplayer.gamePlayController = gamePlayController;
			}
		}else if(this.isThisTaxiInMultiplayer)
		{
			if(this.gameObject.GetComponent<TaxiAsPlayerInMultiplayer>() != null){
				taxiCarPoliceInMultiplayer = this.gameObject.GetComponent<TaxiAsPlayerInMultiplayer>();
				taxiCarPoliceInMultiplayer.gamePlayController = gamePlayController;
			}
		}
	}

	/// <summary>
	/// Only the general sedan controller receives TimeUp.
	/// </summary>
	public void TimeUp()
	{
		if(this.isThisGeneral)
		{
			playerCarSedan.TimeUp();
		}
	}

	/// <summary>
	/// The blink coroutine comes from the controller but is started on this component, so it runs
	/// under this component's lifetime; the two multiplayer kinds have no branch.
	/// </summary>
	public void BlinkPlayerCarAfterRevive()
	{
		if(this.isThisGeneral)
		{
			this.StopCoroutine(playerCarSedan.BlinkPlayerCarAfterRevive());
			this.StartCoroutine(playerCarSedan.BlinkPlayerCarAfterRevive());
		}else if(this.isThisPoliceAsPlayer)
		{
			this.StopCoroutine(playerCarPolice.BlinkPlayerCarAfterRevive());
			this.StartCoroutine(playerCarPolice.BlinkPlayerCarAfterRevive());
		}else if(this.isThisPoliceAsPlayer_DeathMode)
		{
			this.StopCoroutine(playerCarPolice_DeathMode.BlinkPlayerCarAfterRevive());
			this.StartCoroutine(playerCarPolice_DeathMode.BlinkPlayerCarAfterRevive());
		}else if(this.isThisPoliceAsPlayer_DeathMode_DoubleAttack)
		{
			this.StopCoroutine(playerCarPolice_DeathMode_DoubleAttack.BlinkPlayerCarAfterRevive());
			this.StartCoroutine(playerCarPolice_DeathMode_DoubleAttack.BlinkPlayerCarAfterRevive());
		}else if(this.isThisTaxiAsPlayer)
		{
			this.StopCoroutine(taxiAsPlayer.BlinkPlayerCarAfterRevive());
			this.StartCoroutine(taxiAsPlayer.BlinkPlayerCarAfterRevive());
		}
	}
	
	/// <summary>
	/// Mirrors the controller's state every frame, so readers see values at most one frame old.
	/// </summary>
	void Update () {
		if(this.isThisGeneral)
		{
			currCarSpeed = playerCarSedan.currCarSpeed;
			POWERBOOSTER_CAR_SPEED = playerCarSedan.POWERBOOSTER_CAR_SPEED;
			brakeSpeed = playerCarSedan.brakeSpeed;
			isPowerBoosterOn = playerCarSedan.isPowerBoosterOn;
			isCarBlinking = playerCarSedan.isCarBlinking;
		}else if(this.isThisPoliceAsPlayer)
		{
			currCarSpeed = playerCarPolice.currCarSpeed;
			POWERBOOSTER_CAR_SPEED = playerCarPolice.POWERBOOSTER_CAR_SPEED;
			brakeSpeed = playerCarPolice.brakeSpeed;
			isPowerBoosterOn = playerCarPolice.isPowerBoosterOn;
			isCarBlinking = playerCarPolice.isCarBlinking;
		}else if(this.isThisPoliceAsPlayer_DeathMode)
		{
			currCarSpeed = playerCarPolice_DeathMode.currCarSpeed;
			POWERBOOSTER_CAR_SPEED = playerCarPolice_DeathMode.POWERBOOSTER_CAR_SPEED;
			brakeSpeed = playerCarPolice_DeathMode.brakeSpeed;
			isPowerBoosterOn = playerCarPolice_DeathMode.isPowerBoosterOn;
			isCarBlinking = playerCarPolice_DeathMode.isCarBlinking;
		}else if(this.isThisPoliceAsPlayer_DeathMode_DoubleAttack)
		{
			currCarSpeed = playerCarPolice_DeathMode_DoubleAttack.currCarSpeed;
			POWERBOOSTER_CAR_SPEED = playerCarPolice_DeathMode_DoubleAttack.POWERBOOSTER_CAR_SPEED;
			brakeSpeed = playerCarPolice_DeathMode_DoubleAttack.brakeSpeed;
			isPowerBoosterOn = playerCarPolice_DeathMode_DoubleAttack.isPowerBoosterOn;
			isCarBlinking = playerCarPolice_DeathMode_DoubleAttack.isCarBlinking;
		}else if(this.isThisPoliceInMultiPlayer)
		{
			currCarSpeed = playerCarPoliceInMultiplayer.currCarSpeed;
			POWERBOOSTER_CAR_SPEED = playerCarPoliceInMultiplayer.POWERBOOSTER_CAR_SPEED;
			brakeSpeed = playerCarPoliceInMultiplayer.brakeSpeed;
			isPowerBoosterOn = playerCarPoliceInMultiplayer.isPowerBoosterOn;
			isCarBlinking = playerCarPoliceInMultiplayer.isCarBlinking;
		}else if(this.isThisTaxiAsPlayer)
		{
			currCarSpeed = taxiAsPlayer.currCarSpeed;
			POWERBOOSTER_CAR_SPEED = taxiAsPlayer.POWERBOOSTER_CAR_SPEED;
			brakeSpeed = taxiAsPlayer.brakeSpeed;
			isPowerBoosterOn = taxiAsPlayer.isPowerBoosterOn;
			isCarBlinking = taxiAsPlayer.isCarBlinking;
		}else if(this.isThisTaxiInMultiplayer)
		{
			currCarSpeed = taxiCarPoliceInMultiplayer.currCarSpeed;
			POWERBOOSTER_CAR_SPEED = taxiCarPoliceInMultiplayer.POWERBOOSTER_CAR_SPEED;
			brakeSpeed = taxiCarPoliceInMultiplayer.brakeSpeed;
			isPowerBoosterOn = taxiCarPoliceInMultiplayer.isPowerBoosterOn;
			isCarBlinking = taxiCarPoliceInMultiplayer.isCarBlinking;
		}
	}

	/// <summary>
	/// Starts the controller's booster coroutine on this component; the two multiplayer kinds have
	/// no branch here, so nothing starts for them.
	/// </summary>
	public void EnablePowerBooster()
	{
		if(this.isThisGeneral)
		{
			StartCoroutine(playerCarSedan.EnablePowerBooster());
		}else if(this.isThisPoliceAsPlayer)
		{
			StartCoroutine(playerCarPolice.EnablePowerBooster());
		}else if(this.isThisPoliceAsPlayer_DeathMode)
		{
			StartCoroutine(playerCarPolice_DeathMode.EnablePowerBooster());
		}else if(this.isThisPoliceAsPlayer_DeathMode_DoubleAttack)
		{
			StartCoroutine(playerCarPolice_DeathMode_DoubleAttack.EnablePowerBooster());
		}else if(this.isThisTaxiAsPlayer)
		{
			StartCoroutine(taxiAsPlayer.EnablePowerBooster());
		}
	}
}
