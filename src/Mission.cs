using UnityEngine;

/// <summary>
/// One career mission as MissionManager reads it from GD_Missions. The goal is kept as written and
/// read as a number; whether the mission is done is saved under its id.
/// </summary>
public class Mission
{
    private int level;
    private string missionName;
    private string id;
    private string description;
    private string concatDescription;
    private string goal;

    public int GetLevel() { return level; }
    public void SetLevel(int value) { level = value; }
    public void SetName(string value) { missionName = value; }
    public string GetId() { return id; }
    public void SetId(string value) { id = value; }
    public string GetMissionDescription() { return description; }
    public void SetMissionDescription(string value) { description = value; }
    public void SetMissionConcatDescription(string value) { concatDescription = value; }
    public void SetMissionGoal(string value) { goal = value; }
    public int GetMissionGoal() { return int.Parse(goal); }

    public bool IsCompleted()
    {
        return PlayerPrefs.GetInt("MissionCompleted_" + id, 0) == 1;
    }

    public void MarkCompleteStatus(bool completed)
    {
        PlayerPrefs.SetInt("MissionCompleted_" + id, completed ? 1 : 0);
    }
}
