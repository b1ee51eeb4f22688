/*
 * Moves a mine with the road each frame. On touching the Player-tagged collider while enabled, it
 * shows a car explosion there. When that contact ends, the mine deactivates itself, and
 * re-enabling resets it.
 */
using UnityEngine;
using Forge3D;

public class Mine : MonoBehaviour {
    bool isEnabled;

    void OnEnable()
    {
        isEnabled = true;
    }
	
	// Update is called once per frame
	void Update () {
        transform.position -= LevelMovement.movementForRoad;
    }

    void OnCollisionEnter(Collision c1)
    {

        if (c1.collider.tag.Equals("Player") && isEnabled)
        {
            Debug.LogError("c1:" + c1.collider.tag);
                F3DFXController.instance.ShowCarExplosionEffect(c1.collider.transform.position);
        }
    }

    void OnCollisionExit(Collision c1)
    {
        if (c1.collider.tag.Equals("Player"))
        {
            isEnabled = false;
            gameObject.SetActive(false);
        }
    }
}
