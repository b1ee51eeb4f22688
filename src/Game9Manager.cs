/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using Firebase.RemoteConfig;
using UnityEngine;

public class Game9Manager : MonoBehaviour
{
}
