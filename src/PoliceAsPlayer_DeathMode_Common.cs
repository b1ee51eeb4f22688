/*
 * Holds inspector references to eleven weapon models, each with a matching GunMouth object, plus
 * the car's upper and lower body. Start is empty, so nothing in this component acts on these
 * references.
 */
using UnityEngine;
public class PoliceAsPlayer_DeathMode_Common : MonoBehaviour
{
    public GameObject weapon3D_Bazooka;
    public GameObject weapon3D_MachineGun;
    public GameObject weapon3D_SoloGun;
    public GameObject weapon3D_PlasmaGun;
    public GameObject weapon3D_TaserGun;
    public GameObject weapon3D_PlasmaMiniGun;
    public GameObject weapon3D_RocketLauncher;
    public GameObject weapon3D_DualRocketLauncher;
    public GameObject weapon3D_QuadRocketLauncher;
    public GameObject weapon3D_PlasmaBeam;
    public GameObject weapon3D_PlasmaBeamHeavy;
    public GameObject weapon3D_Bazooka_GunMouth;
    public GameObject weapon3D_MachineGun_GunMouth;
    public GameObject weapon3D_SoloGun_GunMouth;
    public GameObject weapon3D_PlasmaGun_GunMouth;
    public GameObject weapon3D_TaserGun_GunMouth;
    public GameObject weapon3D_PlasmaMiniGun_GunMouth;
    public GameObject weapon3D_RocketLauncher_GunMouth;
    public GameObject weapon3D_DualRocketLauncher_GunMouth;
    public GameObject weapon3D_QuadRocketLauncher_GunMouth;
    public GameObject weapon3D_PlasmaBeam_GunMouth;
    public GameObject weapon3D_PlasmaBeamHeavy_GunMouth;
    public GameObject carUpperBody;
    public GameObject carLowerBody;
    private void Start()
    {
    }
}
