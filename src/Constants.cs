/*
 * Shared static string names for the coin, key, experience, launch-count and player-level values,
 * usable from any script without an instance.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    //INTEGER
    public static string TOTAL_COINS = "TotalCoins";
    public static string TOTAL_KEYS = "TotalKeys";
    public static string EXPERIENCE_POINTS = "ExperiencePoints";
    public static string LAUNCH_NUMBER = "LaunchNumber";

    public static string PLAYER_LEVEL = "PlayerLevel";

}
