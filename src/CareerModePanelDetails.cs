/*
 * Fills the career-mode panel each time it is enabled. It collects the missions from
 * MissionManager whose level matches the current mission level. For each one it shows the
 * description plus a progress suffix, and it reveals a tick for each completed mission.
 * GetConcatDes builds the suffix by subtracting a counter stored through DataManager from the
 * mission's goal.
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerModePanelDetails : MonoBehaviour {

	public Text activeMissionDes1; // Message strin from mission
	public Text activeMissionDes2; // Message strin from mission
	public Text activeMissionDes3; // Message strin from mission

	public Text levelText; //Level : 1

	public GameObject mission1Tick;
	public GameObject mission2Tick;
	public GameObject mission3Tick;

	public Mission[] activeMissions;

	void OnEnable()
    {
		// Ticks are hidden first so that a re-enable shows only the missions completed at that
		// moment.
		mission1Tick.SetActive (false);
		mission2Tick.SetActive (false);
		mission3Tick.SetActive (false);

		activeMissions = new Mission[3];

		// The level label and the mission filter below both use this one value.
		int currentLevelValue = MissionManager.instance.GetCurrentMissionsLevel ();
		levelText.text = "Level : " + currentLevelValue;

		// Matches are stored in mission-list order, and the three text and tick slots read the
		// first three entries.
		int activeMissionsIndex = 0;
		for (int i = 0; i < MissionManager.instance.missions.Length;i++)
		{
			Mission m = MissionManager.instance.missions [i];
			if (m.GetLevel () == currentLevelValue) 
			{
				activeMissions [activeMissionsIndex] = m;
				activeMissionsIndex++;
			}
		}

		activeMissionDes1.text = activeMissions [0].GetMissionDescription() + " " + GetConcatDes(activeMissions[0]);
		activeMissionDes2.text = activeMissions [1].GetMissionDescription() + " " + GetConcatDes(activeMissions[1]);
		activeMissionDes3.text = activeMissions [2].GetMissionDescription() + " " + GetConcatDes(activeMissions[2]);

		if(activeMissions[0].IsCompleted())
        {
			mission1Tick.SetActive (true);
        }
		if(activeMissions[1].IsCompleted())
        {
			mission2Tick.SetActive (true);
        }

		if(activeMissions[2].IsCompleted())
        {
			mission3Tick.SetActive (true);
        }
	}

	/// <summary>
	/// Builds the "N to go." suffix for a mission id. For counted missions, N is the goal minus the
	/// stored counter: a goal of 20 with 12 hay bundles removed gives "8 to go.". Completed
	/// missions show a count of zero, and drive and tyre missions show the whole goal. Any id not
	/// listed is logged as an error and yields null.
	/// </summary>
	private string GetConcatDes(Mission m)
    {
        switch (m.GetId())
        {
            // Paired ids share one branch, because the number comes from MissionManager.GetGoal
            // and not from the id text.
            case "REMOVE_20_HAYBUNDLES":
			case "REMOVE_30_HAYBUNDLES":
				{
					if (!m.IsCompleted()) {
						int goal = MissionManager.instance.GetGoal (m.GetId ()) - DataManager.instance.GetNumberOfHaybundlesRemoved ();
						return goal + " to go.";
					} else {
						return "0 to go.";
					}
				}
			case "USE_15_POWERBOOSTER":
			case "USE_5_POWERBOOSTER":
				{
					if (!m.IsCompleted()) {
						int goal = MissionManager.instance.GetGoal (m.GetId ()) - DataManager.instance.GetNumberOfPowerBoosterUsed();
						return goal + " to go.";
					} else {
						return "0 to go.";
					}
				}
			case "COLLECT_150_COINS":
			case "COLLECT_40_COINS":
				{
					if (!m.IsCompleted()) {
						int goal = MissionManager.instance.GetGoal (m.GetId ()) - DataManager.instance.GetNumberOfCoinsHit();
						return goal + " to go.";
					} else {
						return "0 to go";
					}
				}
			case "HIT_30_CONES":
			case "HIT_20_CONES":
				{
					if (!m.IsCompleted()) {
						int goal = MissionManager.instance.GetGoal (m.GetId ()) - DataManager.instance.GetNumberOfConesHit();
						return goal + " to go.";
					} else {
						return "0 to go";
					}
				}
			case "HIT_40_DRUMS":
			case "HIT_30_DRUMS":
				{
					if (!m.IsCompleted()) {
						int goal = MissionManager.instance.GetGoal (m.GetId ()) - DataManager.instance.GetNumberOfDrumsHit();
						return goal + " to go.";
					} else {
						return "0 to go";
					}
				}
			case "REMOVE_20_TYRES":
				{
					if (!m.IsCompleted()) {
						// No counter of removed tyres is kept, so the whole goal is shown.
						int goal = MissionManager.instance.GetGoal (m.GetId ());
						return goal + " to go.";
					} else {
						return "0 to go";
					}
				}
			case "DRIVE_30_MINS_ONESHOT":
			case "DRIVE_20_MINS_ONESHOT":
				{
					if (!m.IsCompleted()) {
						int goal = MissionManager.instance.GetGoal (m.GetId ());
						return goal + " to go.";
					} else {
						return "0 to go";
					}
				}
		    case "REMOVE_30_TYRES":
				{
					if (!m.IsCompleted()) {
						// No counter of removed tyres is kept, so the whole goal is shown.
						int goal = MissionManager.instance.GetGoal (m.GetId ());
						return goal + " to go.";
					} else {
						return "0 to go";
					}
				}
		}
		Debug.LogError ("GetConcatDes - it should not come here:"+m.GetId());
		return null;
    }

	
}
