using UnityEngine;

/// <summary>
/// A coin on the road. Once the car picks it up it flies to coinTarget and is switched off there,
/// ready for reuse.
/// </summary>
public class coinControl : MonoBehaviour
{
    /// <summary>
    /// Whether the magnet power-up is on; GamePlayController clears it at the start of a run.
    /// </summary>
    public static bool isONMagetPower;

    [HideInInspector]
    public bool moveToPlayer;
    [HideInInspector]
    public Vector3 coinTarget;

    public float flySpeed = 10f;

    void OnEnable()
    {
        moveToPlayer = false;
    }

    void Update()
    {
        if (!moveToPlayer)
        {
            return;
        }
        transform.position = Vector3.Lerp(transform.position, coinTarget, flySpeed * Time.deltaTime);
        if ((transform.position - coinTarget).sqrMagnitude < 1f)
        {
            moveToPlayer = false;
            gameObject.SetActive(false);
        }
    }
}
