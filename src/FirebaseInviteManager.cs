using UnityEngine;
/// <summary>
/// Used to handle all calls of Firebase invite feature.
/// NOTE - Functions are not used for our purpose. Hence withdrawn.
/// </summary>
public class FirebaseInviteManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the most recently awakened instance.
    /// </summary>
    public static FirebaseInviteManager instance = null;
    bool isfirebaseInviteEnabled;

    void Awake()
    {
        instance = this;
    }

    void Start() { }
}
