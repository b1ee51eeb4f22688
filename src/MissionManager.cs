/*
 * Loads a fixed catalogue of missions from an XML resource, keeps up to three missions for the
 * player's saved level as the active set, and checks those missions every frame while a timer flag
 * is on. Each check compares a counter held by DataManager, or the time since StartTimer, with the
 * mission's goal, and resets that counter when the goal is met. When every active mission is
 * complete, the saved level goes up by one and the active set is refilled from the catalogue.
 * Awake must load the catalogue before OnEnable picks the active set.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; methods in this class also reach the catalogue and the saved level through it.
	/// </summary>
	public static MissionManager instance;
	/// <summary>
	/// Filled by ReadMissionXML in the order of the Mission elements in the XML, in an array sized
	/// TOTAL_MISSIONS.
	/// </summary>
	public Mission[] missions;
	private const int TOTAL_MISSIONS = 12;
	/// <summary>
	/// Up to three missions for the current level, chosen in catalogue order by OnEnable and again
	/// by CheckLevelUpgradation.
	/// </summary>
	public Mission[] activeMissions;
	/// <summary>
	/// Time.time recorded by StartTimer, from which the drive missions measure elapsed time.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Gates the per-frame check in Update and the drive-time missions.
	/// </summary>
	public bool enableTimer;

	bool updating_ACHIEVEMENT_LEVEL_GAINER_ID = false;
	bool updating_ACHIEVEMENT_LEVEL_MASTER_ID = false;

	/// <summary>
	/// The level persists across sessions in PlayerPrefs and is 1 until a level is first saved.
	/// </summary>
	public int GetCurrentMissionsLevel()
	{
		return PlayerPrefs.GetInt("CurrentMissionsLevel",1);
	}
	
	public void SetCurrentMissionsLevel(int level)
	{
		PlayerPrefs.SetInt("CurrentMissionsLevel",level);
	}

	/// <summary>
	/// Unity runs Awake before OnEnable on the same component, so the catalogue is already loaded
	/// when the active set is chosen here.
	/// </summary>
	void OnEnable()
	{

		activeMissions = new Mission[3];
		int level = instance.GetCurrentMissionsLevel ();
		int count = 0;
		for(int i = 0; i < instance.missions.Length; i++)
		{
			Mission mission = instance.missions[i];
			if(mission.GetLevel () == level)
			{
				activeMissions[count] = mission;
				count++;
			}
		}
	}

	public void StartTimer()
	{
		startTime = Time.time;
		enableTimer = true;
	}

	public void PauseTimer()
	{
		enableTimer = false;
	}

	// While the mission timer runs, the active missions are checked every frame.
	void Update()
	{
		if(enableTimer)
		{
			// The coroutine does all of its checks before its first yield, so each frame's check
			// happens at once.
			StartCoroutine(CheckMissionStatus());
		}
	}

	/// <summary>
	/// All active missions must be complete to advance.
	/// </summary>
	public void CheckLevelUpgradation()
	{
		bool isCurrentLevelComplete = true;
		int completedMissionsCount = 0;
		for(int i=0;i<activeMissions.Length;i++){
			if(!activeMissions[i].IsCompleted()){
				isCurrentLevelComplete=false;
			}else{
				completedMissionsCount++;
			}
		}

		if(isCurrentLevelComplete)
		{
			// Example: saved level 2 becomes 3, and the catalogue is then scanned for missions
			// whose level is 3.
			instance.SetCurrentMissionsLevel(instance.GetCurrentMissionsLevel() + 1);
			int level = instance.GetCurrentMissionsLevel ();
			int count = 0;
			for(int i = 0; i < instance.missions.Length; i++)
			{
				Mission mission = instance.missions[i];
				if(mission.GetLevel () == level)
				{
					activeMissions[count] = mission;
					count++;
				}
			}
		}
	}
	
	void Awake()
	{
		instance = this;
		missions = new Mission[TOTAL_MISSIONS];
		
		ReadMissionXML();
	}

	/// <summary>
	/// Paired ids share one counter and take their threshold from GetGoal; when it is met the
	/// counter goes back to zero, so the next mission of that kind counts from scratch.
	/// </summary>
	bool CheckForMissionCompletion(string id)
	{
		switch(id)
		{
		case "REMOVE_20_HAYBUNDLES":
		case "REMOVE_30_HAYBUNDLES":
		{
			if(DataManager.instance.GetNumberOfHaybundlesRemoved() >= instance.GetGoal(id))
			{
				DataManager.instance.SetNumberOfHaybundlesRemoved(0);
				return true;
			}else
			{
				return false;
			}
		}
		case "USE_15_POWERBOOSTER":
		case "USE_5_POWERBOOSTER":
		{
			if(DataManager.instance.GetNumberOfPowerBoosterUsed() >= instance.GetGoal(id))
			{
				DataManager.instance.SetNumberOfPowerBoosterUsed(0);
				return true;
			}else
			{
				return false;
			}
		}
		case "HIT_30_CONES":
		case "HIT_20_CONES":
		{
			if(DataManager.instance.GetNumberOfConesHit() >= instance.GetGoal(id))
			{
				DataManager.instance.SetNumberOfConesHit(0);
				return true;
			}else
			{
				return false;
			}
		}
		case "HIT_40_DRUMS":
		case "HIT_30_DRUMS":
		{
			if(DataManager.instance.GetNumberOfDrumsHit() >= instance.GetGoal(id))
			{
				DataManager.instance.SetNumberOfDrumsHit(0);
				return true;
			}else
			{
				return false;
			}
		}
		// The tyre ids leave the switch and fall through to return false.
		case "REMOVE_20_TYRES":
		{
			
		}break;
		case "DRIVE_30_MINS_ONESHOT":
		case "DRIVE_20_MINS_ONESHOT":
		{
			if(enableTimer)
			{
				// Example: with a goal of 20, this is true once more than 1200 seconds have passed
				// since StartTimer.
				if((Time.time - startTime)/60>GetGoal(id))
				{
					// Clearing the flag stops Update from checking any mission until StartTimer
					// runs again.
					enableTimer = false;
					return true;
				}else
				{
					return false;
				}
			}else
			{
				return false;
			}
		}
		case "COLLECT_40_COINS":
		case "COLLECT_150_COINS":
		{
			if(DataManager.instance.GetNumberOfCoinsHit() >= instance.GetGoal(id))
			{
				DataManager.instance.SetNumberOfCoinsHit(0);
				return true;
			}else
			{
				return false;
			}
		}
		case "REMOVE_30_TYRES":
		{
			
		}break;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only missions not yet completed are tested.
	/// </summary>
	IEnumerator CheckMissionStatus()
	{
		for(int i=0;i<activeMissions.Length;i++){
			if(!activeMissions[i].IsCompleted())
			{
				bool check = CheckForMissionCompletion(activeMissions[i].GetId ());

				if(check)
				{
					// Marked before CheckLevelUpgradation runs, so this mission counts toward the
					// level being complete.
					activeMissions[i].MarkCompleteStatus(true);
					CheckLevelUpgradation();
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// A linear search of the catalogue by id; an unknown id gives 0, which any counter meets.
	/// </summary>
	public int GetGoal(string id)
	{
		for(int i=0; i<missions.Length; i++)
		{
			if(id.Equals (missions[i].GetId ()))
			{
				return missions[i].GetMissionGoal();
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Reads the "GD_Missions" TextAsset from Resources and copies each Mission element's Level,
	/// MissionName, UniqueId, MissionDes, ConcatDes and Goal children into the catalogue entry with
	/// the same index.
	/// </summary>
	public void ReadMissionXML()
	{
		string xmlFileName = "GD_Missions";
		TextAsset textAsset = (TextAsset) Resources.Load(xmlFileName, typeof(TextAsset));
		XmlDocument _doc = new XmlDocument();
		_doc.LoadXml(textAsset.text);

		
		XmlNode _nodeData = _doc.FirstChild;
		
		XmlNodeList missionList = _doc.GetElementsByTagName("Mission");
		Debug.Log ("mid ReadXML:"+missionList.Count);
		for(int i=0;i<missionList.Count;i++)
		{
			// Entries that already exist are overwritten in place instead of being replaced.
			if(missions[i] == null)
			{
				missions[i] = new Mission();
			}
			XmlNode _node = missionList[i];
		
			XmlNode levelNode = _node.SelectSingleNode("Level");
			missions[i].SetLevel(int.Parse(levelNode.InnerText));
		
			XmlNode missionNameNode = _node.SelectSingleNode ("MissionName");
			missions[i].SetName(((string)missionNameNode.InnerText).ToUpper());
			
			XmlNode uniqueIdNode = _node.SelectSingleNode ("UniqueId");
			missions[i].SetId(uniqueIdNode.InnerText);
			
			XmlNode missionDesc = _node.SelectSingleNode ("MissionDes");
			missions[i].SetMissionDescription(missionDesc.InnerText);
			
			XmlNode concatDes = _node.SelectSingleNode ("ConcatDes");
			missions[i].SetMissionConcatDescription(concatDes.InnerText);
			
			XmlNode goal = _node.SelectSingleNode("Goal");
			missions[i].SetMissionGoal(((string) goal.InnerText));
		}
	}
}
