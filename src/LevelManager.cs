using UnityEngine;

/// <summary>
/// Persistent holder of the level picked on the level selection screen; GamePlayController reads
/// it to build that level's road.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public enum Level
    {
        LEVEL_CITY, LEVEL_SNOW, LEVEL_DESSERT, LEVEL_HIGHWAY
    }

    [HideInInspector]
    public Level currentLevel = Level.LEVEL_CITY;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }
}
