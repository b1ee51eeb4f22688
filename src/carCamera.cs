/*
 * Positions a camera behind targetTrans in LateUpdate. On the first frame after an enable it snaps
 * to a preset pose chosen by the main game mode; after that it tracks the target's x while y and z
 * stay put. CamViewButtonPressed sets a new target pose, and LateUpdate eases toward it. Once the
 * game ends or the target is gone, disableScript is scheduled a single time after a delay.
 */
using UnityEngine;

public class carCamera : MonoBehaviour {


	public Vector3 offsetDashMode = new Vector3 (0, 24F, -85);
	public Vector3 rotationDashMode = new Vector3 (7.5F, 0, 0);

	public Vector3 offsetDeathMode_View1 = new Vector3 (-15.21F, 14.2f, -36.8F);
	public Vector3 rotationDeathMode_View1 = new Vector3 (7.5F, 0, 0);

	public Vector3 offsetDeathMode_View2 = new Vector3 (-15.21F, 14.2f, -36.8F);
	public Vector3 rotationDeathMode_View2 = new Vector3 (15F, 0, 0);

	public Vector3 offsetDeathMode_View3 = new Vector3 (-15.21F, 14.2f, -36.8F);
	public Vector3 rotationDeathMode_View3 = new Vector3 (15F, 0, 0);

	public Vector3 offsetDeathMode_View4 = new Vector3 (-15.21F, 14.2f, -36.8F);
	public Vector3 rotationDeathMode_View4 = new Vector3 (15F, 0, 0);

	public Vector3 offsetDeathMode_View5 = new Vector3 (-15.21F, 14.2f, -36.8F);
	public Vector3 rotationDeathMode_View5 = new Vector3 (15F, 0, 0); 

	public enum CAM_VIEW
	{
		CAM_VIEW1,
		CAM_VIEW2,
		CAM_VIEW3,
		CAM_VIEW4,
		CAM_VIEW5,
	};

	public CAM_VIEW currentCamView;

	public Transform targetTrans;

	public Transform thisTransform;

	private float speed = 0.2f;

	Vector3 targetPos;
	Quaternion targetRot;

	void Start ()
	{

		speed = 0.2F;

	}

	/// <summary>
	/// Clearing the flag makes LateUpdate snap to the starting pose again on the next frame.
	/// </summary>
	void OnEnable ()
	{
		isCamPosSet = false;
	}

	void OnDisable ()
	{
		isCamPosSet = false;
	}

	/// <summary>
	/// Toggles only between CAM_VIEW1 and CAM_VIEW2; views 3 to 5 stay as they are and snap the
	/// camera at once. Views 1 and 2 only set targetPos and targetRot, with
	/// PoliceAsPlayer_DeathMode.thisPosition.z subtracted from the z, and LateUpdate then eases
	/// toward them.
	/// </summary>
	public void CamViewButtonPressed ()
	{
		if (currentCamView == CAM_VIEW.CAM_VIEW1) {
			currentCamView = CAM_VIEW.CAM_VIEW2;
		} else if (currentCamView == CAM_VIEW. CAM_VIEW2) {
			currentCamView = CAM_VIEW.CAM_VIEW1;
		} 

		if (currentCamView == CAM_VIEW.CAM_VIEW1) { 
			targetPos = new Vector3 (targetTrans.position.x, offsetDeathMode_View1.y, targetTrans.position.z + offsetDeathMode_View1.z - PoliceAsPlayer_DeathMode.thisPosition.z);
			targetRot = Quaternion.Euler (rotationDeathMode_View1);
			timeToChange = 0f;
		} else if (currentCamView == CAM_VIEW.CAM_VIEW2) {
			targetPos = new Vector3 (targetTrans.position.x, offsetDeathMode_View2.y, targetTrans.position.z + offsetDeathMode_View2.z - PoliceAsPlayer_DeathMode.thisPosition.z);
			targetRot = Quaternion.Euler(rotationDeathMode_View2);
			timeToChange = 0f;
		} else if (currentCamView == CAM_VIEW.CAM_VIEW3) {
			thisTransform.position = targetPos = new Vector3 (targetTrans.position.x, offsetDeathMode_View3.y, targetTrans.position.z + offsetDeathMode_View3.z);
			thisTransform.rotation = targetRot = Quaternion.Euler(rotationDeathMode_View3);
		} else if (currentCamView == CAM_VIEW.CAM_VIEW4) {
			thisTransform.position = targetPos = new Vector3 (targetTrans.position.x, offsetDeathMode_View4.y, targetTrans.position.z + offsetDeathMode_View4.z);
			thisTransform.rotation = targetRot = Quaternion.Euler(rotationDeathMode_View4);
		} else if (currentCamView == CAM_VIEW.CAM_VIEW5) {
			thisTransform.position = targetPos = new Vector3 (targetTrans.position.x, offsetDeathMode_View5.y, targetTrans.position.z + offsetDeathMode_View5.z);
			thisTransform.rotation = targetRot = Quaternion.Euler(rotationDeathMode_View5);
		}

		// Starts the eased transition at t = 0. For views 3 to 5 the target already equals the
		// current pose, so the easing moves only x.
		isCamTransitionGoingOn = true;

		timeToChange = 0f;

		SoundController.Static.PlayClickSound ();

	}

	//  WRAP object  START //

	public GameObject wrapObject;

	//  WRAP object  END //

	float timeToChange;

	/// <summary>
	/// False after each enable or disable; LateUpdate reads it to snap to the starting pose once.
	/// </summary>
	bool isCamPosSet;

	bool isCamTransitionGoingOn;

	/// <summary>
	/// LateUpdate runs after every Update, so the target's position for this frame is already
	/// final.
	/// </summary>
	void LateUpdate ()
	{

		if (!GamePlayController.isGameEnded && targetTrans != null) {

			if (!isCamPosSet) {
				if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE) {
					thisTransform.position = new Vector3 (targetTrans.position.x, offsetDeathMode_View1.y, targetTrans.position.z + offsetDeathMode_View1.z);
					thisTransform.rotation = Quaternion.Euler (rotationDeathMode_View1);
						
					targetPos = thisTransform.position;
					targetRot = thisTransform.rotation;

					timeToChange = 1f;
				} else {
					thisTransform.position = new Vector3 (offsetDashMode.x, offsetDashMode.y, targetTrans.position.z + offsetDashMode.z);
					thisTransform.rotation = Quaternion.Euler (rotationDashMode);
						
					targetPos = thisTransform.position;
					targetRot = thisTransform.rotation;
				}
				isCamPosSet = true;
			}

			if (isCamTransitionGoingOn) {

				// t grows by twice the frame time and serves as the Lerp factor from the current,
				// already moved pose. Motion is therefore fast at first and then slows; after
				// about 0.5 s, t passes 1 and the transition ends.
				timeToChange += Time.deltaTime * 2f;
				float y = Mathf.Lerp (thisTransform.position.y, targetPos.y, timeToChange);
				float z = Mathf.Lerp (thisTransform.position.z, targetPos.z, timeToChange);
				thisTransform.position = new Vector3 (targetTrans.position.x, y, z);
				thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, targetRot, timeToChange);
											
				if (timeToChange > 1f) {
					isCamTransitionGoingOn = false;
				}

			} else {

				// Outside a transition only x follows the target; y and z keep their last values.
				thisTransform.position = new Vector3 (targetTrans.position.x, thisTransform.position.y, thisTransform.position.z);

			}


			//  WRAP object  START //
			wrapObject.transform.position = new Vector3 (thisTransform.position.x, thisTransform.position.y, thisTransform.position.z + 8f);
			//  WRAP object  END //


		} else if (!justOnce) {
			// justOnce stops the delayed call from being scheduled again on every frame after the
			// game ends.
			justOnce = true;
			// Invoke finds disableScript by its name, so renaming that method would stop it being
			// called.
			Invoke ("disableScript", 0.4f);
		}

	}

	private bool justOnce;

	/// <summary>
	/// Sets speed to 0, 0.4 seconds after LateUpdate first finds the game ended or the target
	/// missing.
	/// </summary>
	private void disableScript ()  {

		speed = 0f;

	}

}
