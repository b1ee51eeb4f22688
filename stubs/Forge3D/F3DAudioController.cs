// Stand-in for Forge3D's audio controller: a weapon's sound loop is a pooled object that is active while it plays (nothing is heard).
using UnityEngine;

namespace Forge3D
{
    public class F3DAudioController : MonoBehaviour
    {
        public static F3DAudioController instance;

        void Awake() { instance = this; }

        public Transform LightningGunLoop(Vector3 position, Transform parent) { return Loop("LightningGunLoop", position, parent); }
        public Transform PlasmaBeamHeavyLoop(Vector3 position, Transform parent) { return Loop("PlasmaBeamHeavyLoop", position, parent); }

        static Transform Loop(string name, Vector3 position, Transform parent)
        {
            return F3DPoolManager.Pools["GeneratedPool"].Spawn(name, position, Quaternion.identity, parent);
        }
    }
}
