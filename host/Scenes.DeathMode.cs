// The Ingame scene's death-mode part: the death-mode prefabs, the fire buttons and the weapons panel.
using System;
using LaireonFramework;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // In WeaponManager.WEAPON_TYPE order; the fire button scripts and the GamePlayController and model fields are named after them.
    static readonly string[] Weapons = { "Bazooka", "MachineGun", "SoloGun", "PlasmaGun", "TaserGun", "LaserGun", "PlasmaMiniGun",
        "RocketLauncher", "DualRocketLauncher", "QuadRocketLauncher", "PlasmaBeam", "PlasmaBeamHeavy" };
    static readonly Vector3 CarBox = new Vector3(4f, 3f, 9f);

    static void DeathMode(GamePlayController gpc, Transform hud)
    {
        Link(gpc, "policeAsPlayer_DeathMode", DeathModePolice<PoliceAsPlayer_DeathMode>("isThisPoliceAsPlayer_DeathMode"));
        Link(gpc, "policeAsPlayer_DeathMode_DoubleAttack", DeathModePolice<PoliceAsPlayer_DeathMode_DoubleAttack>("isThisPoliceAsPlayer_DeathMode_DoubleAttack"));
        Link(gpc, "taxiAsOpponent_DeathMode", DeathModeTaxi<TaxiAsOpponent_DeathMode>());
        Link(gpc, "taxiAsOpponent_DeathMode_DoubleAttack", DeathModeTaxi<TaxiAsOpponent_DeathMode_DoubleAttack>());

        // The in-game menu: the two weapon slots, a fire button for each weapon, the weapons button; the tutorial's hints on the first two.
        Transform menu = gpc.ingameMenu.transform;
        Link(gpc, "weapon1Button", Node("Weapon1Slot", menu).transform as RectTransform).localPosition = new Vector3(-400f, -200f, 0f);
        Link(gpc, "weapon2Button", Node("Weapon2Slot", menu).transform as RectTransform).localPosition = new Vector3(400f, -200f, 0f);
        foreach (string weapon in Weapons)
        {
            GameObject button = Link(gpc, "weaponButton_" + weapon, Node("Fire" + weapon + "Button", menu, false));
            Link(button.AddComponent(typeof(GamePlayController).Assembly.GetType("Fire" + weapon + "Button")), "gameplayController", gpc);
        }
        Link(menu.GetComponent<IngamePanel>(), "weaponsButton", Link(gpc, "weaponsButton", Node("WeaponsButton", menu)));
        Link(gpc.tutorialManager, "bazookaButtonTutorial", Hint(gpc.weaponButton_Bazooka.transform));
        Link(gpc.tutorialManager, "machineGunButtonTutorial", Hint(gpc.weaponButton_MachineGun.transform));
        Link(gpc.tutorialManager, "tutorialStep3Arsenal_MessageBox", Node("ArsenalTutorialPopup", hud, false));

        // The weapons panel: its own canvas and camera, the two equipped weapons' bars, the upgrade box, the notices, the carousel of cards with their unlock and equip buttons.
        GameObject canvas = Link(gpc, "weaponsPanel", Node("WeaponsCanvas", null, false));
        WeaponsPanel panel = Node("WeaponsPanel", canvas.transform).AddComponent<WeaponsPanel>();
        Link(panel, "gamePlayController", gpc);
        Link(panel, "weaponsCanvas", canvas);
        Link(panel, "mainCam", gpc.main3DCamera);
        Link(panel, "ingameCanvas", hud.root.gameObject.AddComponent<Canvas>());
        Link(panel, "camOfWeaponsCanvas", Node("WeaponsCamera", canvas.transform)).AddComponent<Camera>();
        Link(panel, "tutorialPlusButton", Hint(panel.transform));
        Link(panel, "cancelButtonFCAnim", Hint(panel.transform));
        GameObject box = Link(panel, "upgradeBox", Node("UpgradeBoxPopup", panel.transform, false));
        Link(panel, "upgradeCostText", Node("UpgradeCost", box.transform).AddComponent<Text>());
        Link(panel, "noEnoughCoinsText", Notice("NotEnoughCoinsPopup", panel.transform));
        Link(panel, "noVideoAvaiableMessageBox", Node("NoVideoAvailablePopup", panel.transform, false));
        foreach (string stat in new[] { "Ammo", "Speed", "ReloadTime", "Damage", "FireDuration" })
        {
            Link(panel, "alreadyMaxedOut_" + stat, Notice("AlreadyMaxedOutPopup_" + stat, panel.transform));
            Link(panel, "upgradeSuccessful_" + stat, Notice("UpgradeSuccessfulPopup_" + stat, panel.transform));
        }
        Link(panel, "weaponUnlockSuccessful", Notice("WeaponUnlockSuccessfulPopup", panel.transform));
        Link(panel, "weaponAlreadySelectedMessageBox", Notice("WeaponAlreadySelectedPopup", panel.transform));
        CharacterCarousel carousel = Link(panel, "characterCorousal", Node("CharacterCarousel", panel.transform).AddComponent<CharacterCarousel>());
        for (int i = 0; i < Weapons.Length; i++)
            Node("WeaponElement_" + Weapons[i], carousel.transform).AddComponent<WeaponElement>().weaponId = (WeaponManager.WEAPON_TYPE)i;
    }

    // A notice that closes by itself a few seconds after it shows.
    static GameObject Notice(string name, Transform parent)
    {
        GameObject notice = Node(name, parent, false);
        notice.AddComponent<DisableInFewSeconds>().seconds = 3f;
        return notice;
    }

    // A finger that taps on a button to show the player where to press.
    static GameObject Hint(Transform button)
    {
        GameObject hint = Node("FingerClickHint", button, false);
        hint.AddComponent<FingerClickAnim>();
        return hint;
    }

    // The police car of the death modes: its body halves, and on the upper one each weapon's model with its muzzle.
    static GameObject DeathModePolice<T>(string generalFlag) where T : MonoBehaviour
    {
        GameObject car = Engine.Prefab("PoliceAsPlayer_" + typeof(T).Name);
        car.layer = LayerMask.NameToLayer("Player");
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = CarBox;
        T police = car.AddComponent<T>();
        Link(police, "limits", new[] { -28f, 28f });
        Link(police, "carSpeed", 8f);
        Link(police, "turnSpeed", 20f);
        Link(police, "isThisPoliceCar", true);
        PoliceAsPlayer_DeathMode_Common common = car.AddComponent<PoliceAsPlayer_DeathMode_Common>();
        GameObject upper = Link(common, "carUpperBody", Link(police, "carUpperBody", Node("CarUpperBody", car.transform)));
        Link(common, "carLowerBody", Link(police, "carLowerBody", Node("CarLowerBody", car.transform)));
        foreach (string weapon in Weapons)
        {
            if (weapon == "LaserGun") continue; // the laser gun shows the taser's model
            GameObject model = Link(common, "weapon3D_" + weapon, Node(weapon, upper.transform));
            Link(common, "weapon3D_" + weapon + "_GunMouth", Node(weapon + "_GunMouth", model.transform));
        }
        Link(car.AddComponent<PlayerCarGeneral>(), generalFlag, true);
        return car;
    }

    // A taxi of the death modes, on the Opponent layer, 400 ahead of the police.
    static GameObject DeathModeTaxi<T>() where T : MonoBehaviour
    {
        GameObject taxi = Engine.Prefab(typeof(T).Name);
        taxi.tag = "Opponent";
        taxi.layer = LayerMask.NameToLayer("Opponent");
        taxi.transform.position = new Vector3(0f, 0f, 400f);
        T script = taxi.AddComponent<T>();
        Link(script, "rigidBody", taxi.AddComponent<Rigidbody>());
        GameObject colliders = Link(script, "colliders", Node("Colliders", taxi.transform));
        colliders.tag = "Opponent";
        colliders.layer = taxi.layer;
        colliders.AddComponent<BoxCollider>().size = CarBox;
        Link(script, "limits", new[] { -28f, 28f });
        return taxi;
    }
}
