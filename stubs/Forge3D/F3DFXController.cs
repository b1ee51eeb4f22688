// Stand-in for Forge3D's effects controller: a shot tests a ray from the muzzle along its direction against the given layers and hits what a projectile would hit; effects are pooled objects (state only).
using UnityEngine;

namespace Forge3D
{
    public class F3DFXController : MonoBehaviour
    {
        public static F3DFXController instance;

        void Awake() { instance = this; }

        /// <summary>
        /// Here every Fire method ignores speed. The hit is found at once by a ray of unlimited
        /// length, whereas a Forge3D projectile travels for a while before it hits.
        /// </summary>
        public void FireBazooka(Vector3 pos, Vector3 dir, int layerMask, float speed, GeneralManager.SHOOTER shooter) { Shot("Bazooka", WeaponManager.WEAPON_TYPE.BAZOOKA, pos, dir, layerMask, shooter); }
        public void FireRocketLauncher(Vector3 pos, Vector3 dir, float speed, int layerMask, GeneralManager.SHOOTER shooter) { Shot("RocketLauncher", WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER, pos, dir, layerMask, shooter); }
        public void FireDualRocketLauncher(Vector3 pos, Vector3 dir, float speed, int layerMask, GeneralManager.SHOOTER shooter) { Shot("DualRocketLauncher", WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER, pos, dir, layerMask, shooter); }
        public void FireQuadRocketLauncher(Vector3 pos, Vector3 dir, float speed, int layerMask, GeneralManager.SHOOTER shooter) { Shot("QuadRocketLauncher", WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER, pos, dir, layerMask, shooter); }
        public void FireSoloGun(Vector3 pos, Vector3 dir, float speed, int layerMask, GeneralManager.SHOOTER shooter) { Shot("SoloGun", WeaponManager.WEAPON_TYPE.SOLO_GUN, pos, dir, layerMask, shooter); }
        public void VulcanForMachineGun(Vector3 pos, Vector3 dir, float speed, int layerMask, GeneralManager.SHOOTER shooter) { Shot("Vulcan", WeaponManager.WEAPON_TYPE.MACHINE_GUN, pos, dir, layerMask, shooter); }
        public void PlasmaGun(Vector3 pos, Vector3 dir, float speed, int layerMask, GeneralManager.SHOOTER shooter) { Shot("PlasmaGun", WeaponManager.WEAPON_TYPE.PLASMA_GUN, pos, dir, layerMask, shooter); }
        public void PlasmaMiniGun(Vector3 pos, Vector3 dir, float speed, int layerMask, GeneralManager.SHOOTER shooter) { Shot("PlasmaMiniGun", WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN, pos, dir, layerMask, shooter); }

        // These two are given no layers: they are the police car's, so they test what its other shots test.
        public void LaserImpulse(Vector3 pos, Vector3 dir) { Shot("LaserImpulse", WeaponManager.WEAPON_TYPE.LASER_GUN, pos, dir, PoliceTargets, GeneralManager.SHOOTER.POLICE); }
        public void FireTaserGun(Vector3 pos, Vector3 dir) { Shot("TaserGun", WeaponManager.WEAPON_TYPE.TASER_GUN, pos, dir, PoliceTargets, GeneralManager.SHOOTER.POLICE); }
        static int PoliceTargets => (1 << LayerMask.NameToLayer("Opponent")) | (1 << LayerMask.NameToLayer("AmmoCollidable"));

        // A beam stays until its holder despawns it, hitting what it points at once a second.
        public Transform PlasmaBeam(Vector3 pos, Vector3 dir, int layerMask, GeneralManager.SHOOTER shooter) { return Beam("PlasmaBeam", WeaponManager.WEAPON_TYPE.PLASMA_BEAM, pos, dir, layerMask, shooter); }
        public Transform PlasmaBeamHeavy(Vector3 pos, Vector3 dir, int layerMask, GeneralManager.SHOOTER shooter) { return Beam("PlasmaBeamHeavy", WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY, pos, dir, layerMask, shooter); }

        /// <summary>
        /// Only an empty object is spawned, and it despawns after two seconds. No particles or
        /// sound play, unlike Forge3D's explosion prefab.
        /// </summary>
        public void ShowCarExplosionEffect(Vector3 pos) { Pool.Spawn("CarExplosion", pos, Quaternion.identity, null, 2f); }

        static F3DPool Pool => F3DPoolManager.Pools["GeneratedPool"];

        void Shot(string name, WeaponManager.WEAPON_TYPE weapon, Vector3 pos, Vector3 dir, int layerMask, GeneralManager.SHOOTER shooter)
        {
            // The muzzle flash is an empty object that lives for 0.2 seconds, not a visible
            // Forge3D effect.
            Pool.Spawn(name + "Muzzle", pos, Facing(dir), null, 0.2f);
            Hit(name, weapon, pos, dir, layerMask, shooter);
        }

        Transform Beam(string name, WeaponManager.WEAPON_TYPE weapon, Vector3 pos, Vector3 dir, int layerMask, GeneralManager.SHOOTER shooter)
        {
            Transform beam = Pool.Spawn(name, pos, Facing(dir), null);
            F3DBeam b = beam.GetComponent<F3DBeam>();
            if (b == null) b = beam.gameObject.AddComponent<F3DBeam>();
            b.Aim(name, weapon, layerMask, shooter);
            return beam;
        }

        static Quaternion Facing(Vector3 dir) { return dir.sqrMagnitude > 0f ? Quaternion.LookRotation(dir) : Quaternion.identity; }

        // What the game's projectiles do on impact: a hit car takes the weapon's damage, a hit traffic car burns.
        internal static bool Hit(string name, WeaponManager.WEAPON_TYPE weapon, Vector3 pos, Vector3 dir, int layerMask, GeneralManager.SHOOTER shooter)
        {
            if (!Physics.Raycast(pos, dir, out RaycastHit hit, float.PositiveInfinity, layerMask)) return false;
            Pool.Spawn(name + "Impact", hit.point, Facing(-dir), null, 1f);
            Collider target = hit.collider;
            if (shooter == GeneralManager.SHOOTER.POLICE)
            {
                TaxiAsOpponent_DeathMode taxi = target.GetComponentInParent<TaxiAsOpponent_DeathMode>();
                if (taxi != null) taxi.HandleCollisionWithPlayer(hit.point, false, weapon);
                TaxiAsOpponent_DeathMode_DoubleAttack taxiDouble = target.GetComponentInParent<TaxiAsOpponent_DeathMode_DoubleAttack>();
                if (taxiDouble != null) taxiDouble.HandleCollisionWithPlayer(hit.point, false, weapon);
            }
            else
            {
                PoliceAsPlayer_DeathMode_DoubleAttack police = target.GetComponentInParent<PoliceAsPlayer_DeathMode_DoubleAttack>();
                if (police != null) police.HandleCollisionWithPlayer(hit.point, false, weapon);
            }
            trafficCar traffic = target.GetComponentInParent<trafficCar>();
            if (traffic != null) traffic.EnableAmmoCollided(hit.point);
            return true;
        }
    }

    /// <summary>
    /// This beam draws nothing, unlike Forge3D's beam with its line renderer. After a hit it waits
    /// one second before it tests again, and after a miss it tests again on the next frame.
    /// </summary>
    public class F3DBeam : MonoBehaviour
    {
        string beamName;
        WeaponManager.WEAPON_TYPE weapon;
        int layerMask;
        GeneralManager.SHOOTER shooter;
        float untilNextHit;

        internal void Aim(string name, WeaponManager.WEAPON_TYPE weapon, int layerMask, GeneralManager.SHOOTER shooter)
        {
            beamName = name; this.weapon = weapon; this.layerMask = layerMask; this.shooter = shooter;
            untilNextHit = 0f;
            Test();
        }

        void Update()
        {
            untilNextHit -= Time.deltaTime;
            if (untilNextHit <= 0f) Test();
        }

        void Test()
        {
            untilNextHit = F3DFXController.Hit(beamName, weapon, transform.position, transform.forward, layerMask, shooter) ? 1f : 0f;
        }
    }
}
