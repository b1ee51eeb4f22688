using UnityEngine;

/// <summary>
/// Persistent bridge to OneSignal push messages; the game tags the player with what it has done,
/// such as the last daily bonus day claimed.
/// </summary>
public class OneSignalManager : MonoBehaviour
{
    public static OneSignalManager instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    public void SendTag(string key, string value)
    {
        OneSignal.SendTag(key, value);
    }
}
