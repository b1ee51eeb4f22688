/*
 * Runs one driving session: it loads the level prefab, spawns the player's car and the opponent
 * for the chosen mode, feeds traffic, pickups, coins and mission props ahead of the player, and
 * keeps the HUD (speed, score, timer, chase gap, health bars, weapon buttons) in step. Unity calls
 * Awake, then OnEnable, then Start, so the layer mask and level exist before OnEnable resets
 * counters, sets the HUD and hooks onGameEnd to the gameEnded event of the player class for the
 * mode, and before Start spawns the cars and starts the spawner coroutines. Update reads the
 * static arrow flags, the static distanceTravelled and the player car script every frame. When
 * gameEnded fires, onGameEnd shows the end or revive menu; ReviveGame starts a countdown and
 * ReviveGameAfterCountDown then clears the shared flags and hands the revive to the player's own
 * script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Facebook.Unity;


public class GamePlayController : MonoBehaviour
{

    /// <summary>
    /// Read each frame by Update to steer inputFactor; OnEnable and each revive branch clear both
    /// so a button still held when the game stopped does not keep steering afterwards.
    /// </summary>
    public static bool isLeftArrowButtonPressed = false, isRightArrowButtonPressed = false;
    /// <summary>
    /// Steering value built in Update: while right is held it grows by slotMovementFactor each
    /// frame up to 0.2, while left is held it shrinks down to -0.2, and it snaps back to 0 the
    /// frame neither is held. With right taking priority, holding both acts like right.
    /// </summary>
    public static float inputFactor = 0.0f;
    /// <summary>
    /// Two per-frame steering steps; at the 60 fps set in OnEnable, 0.03 reaches the 0.2 clamp on
    /// the 7th frame (0.21 clamped) and 0.025 on the 8th, about 0.12 s and 0.13 s.
    /// </summary>
    public static float SLOT_MOVEMENT_WITH_ACC = 0.03f;
    public static float SLOT_MOVEMENT_WITHOUT_ACC = 0.025f;
    /// <summary>
    /// Starts at the slower step; Update only reads it, so switching between the two steps is done
    /// by code outside this class.
    /// </summary>
    public static float slotMovementFactor = SLOT_MOVEMENT_WITHOUT_ACC;
    /// <summary>
    /// Static end flag: Update leaves the timer, Escape key, score and chase work alone while it is
    /// true, and the traffic, mission and coin spawners check it before placing anything. OnEnable
    /// and every revive branch set it back to false.
    /// </summary>
    public static bool isGameEnded = false;
    /// <summary>
    /// Gates spawning: traffic (unless the power booster is on) and coins appear only while it is
    /// true and brakes, countdown and pause are all off. Reset on enable and on revive.
    /// </summary>
    public static bool isNitrousOn = false;

    /// <summary>
    /// The 3D camera turns the taxi's world position into a viewport point and the UI camera turns
    /// that into screen pixels; ToggleTaxiHealthReducedTexts needs both to place damage texts on
    /// the canvas.
    /// </summary>
    public Camera main3DCamera;
    public Camera mainUICamera;
    public UIControl uiControl;
    public RectTransform canvasUIRectTransform;
    // ALL THE 3D GAME ELEMENTS HERE..........................................................................
    #region 3DIncludedPrefabs
    public GameObject[] trafficCars; // we need to uniquely identify each traffic car with an index........
    /// <summary>
    /// Pools and prefabs for the spawners: powerPickups feeds generatePowerups, coinsParent feeds
    /// GenerateCoins, sideRocks is a reusable pool for generateSideRocks, and missionObjects is
    /// indexed by fixed slots, of which only elements 1, 2 and 3 are read here.
    /// </summary>
    public GameObject[] roadBlocks,
                        vlcCans, sideRocks, coinsParent, powerPickups, missionObjects;

    /// <summary>
    /// Player and opponent prefabs; Start instantiates one pair of them according to the current
    /// main mode, sub mode, hunt role or multiplayer role.
    /// </summary>
    public GameObject taxiAsPlayer;
    public GameObject taxiAsOpponent, taxiAsOpponent_DeathMode, taxiAsOpponent_DeathMode_DoubleAttack;
    /// <summary>
    /// Health-bar anchor of the spawned taxi opponent, set in Start only in the police dash branch
    /// and the two death-mode branches; damage texts are positioned over it.
    /// </summary>
    Transform activeTaxiTransform;

    /// <summary>
    /// Multiplayer pair: the local car comes from the player prefab for this device's role, the
    /// other prefab for the opposite role.
    /// </summary>
    public GameObject taxiAsMultiplayerOpponent, policeAsMultiplayerOpponent;
    public GameObject policeAsPlayerInMultiplayer, taxiAsPlayerInMultiplayer;
    public GameObject policeAsOpponent;


    #endregion
    /// <summary>
    /// Reward and penalty popups; OnEnable switches the overtake ones off so none show at the start
    /// of a run.
    /// </summary>
    public GameObject overtakeReward1,
                          overtakeScore1,
                          overtakeReward2,
                          overtakeScore2,
                          overtakeReward3,
                          overtakeScore3,
                          overtakeReward4,
                          overtakeScore4,
                          collidePenalty1,
                          collidePenalty2,
                          collidePenalty3,
                          collidePenalty4;


    public GameObject clickHereMessage;

    //let's try to make a number of slots, there will be four slots........
    public const float SLOT_1_X_POS = -30.0f, SLOT_2_X_POS = -10.0f, SLOT_3_X_POS = 10.0f, SLOT_4_X_POS = 30.0f;
    /// <summary>
    /// Static distance read by Update for the score, where each 10 units count as 1 point; it is
    /// not written in this class.
    /// </summary>
    public static float distanceTravelled;

    /// <summary>
    /// Tutorial state holder: the fire methods raise its shot counters and CheckStateChange moves
    /// it to the next step.
    /// </summary>
    public TutorialManager tutorialManager;
    public Text coinsTextTitle;
    public Image coinsTextBG;

    /// <summary>
    /// Pool of five burning-taxi effects reused in turn by ShowBurningTaxi.
    /// </summary>
    public GameObject burningTaxi1, burningTaxi2, burningTaxi3, burningTaxi4, burningTaxi5;
    /// <summary>
    /// Next slot of the burning pool, always 1 to 5.
    /// </summary>
    int indexBurningTaxi = 1;
    /// <summary>
    /// Escape-mode countdown in whole seconds, reset to 100 by OnEnable and lowered once per
    /// elapsed second in Update.
    /// </summary>
    public int totalSeconds = 100;

    public void ShowNotification(string notiText)
    {
    }

    /// <summary>
    /// Round-robin over the five effects: each call places and shows the current one and moves the
    /// index on, wrapping from 5 back to 1. A sixth call reuses burningTaxi1 and moves it to the
    /// new spot even if it is still visible.
    /// </summary>
    public void ShowBurningTaxi(Vector3 pos)
    {
        if (indexBurningTaxi == 1)
        {
            burningTaxi1.transform.position = pos;
            burningTaxi1.SetActive(true);

            indexBurningTaxi = 2;
        }
        else if (indexBurningTaxi == 2)
        {
            burningTaxi2.transform.position = pos;
            burningTaxi2.SetActive(true);
            indexBurningTaxi = 3;
        }

        else if (indexBurningTaxi == 3)
        {
            burningTaxi3.transform.position = pos;
            burningTaxi3.SetActive(true);
            indexBurningTaxi = 4;
        }

        else if (indexBurningTaxi == 4)
        {
            burningTaxi4.transform.position = pos;
            burningTaxi4.SetActive(true);
            indexBurningTaxi = 5;
        }

        else if (indexBurningTaxi == 5)
        {
            burningTaxi5.transform.position = pos;
            burningTaxi5.SetActive(true);
            indexBurningTaxi = 1;
        }

    }


    //////////////////////DEATH MODE//////////////////////////

    [HideInInspector]
    public GameObject playerObj;
    //police as player with all types of weapons
    public GameObject policeAsPlayer, policeAsPlayer_DeathMode, policeAsPlayer_DeathMode_DoubleAttack;
    /// <summary>
    /// Filled in by Start only in the death-mode branches; every fire method reads gun-mouth
    /// positions and the upper-body facing from it, which is why they all require DEATH_MODE.
    /// </summary>
    [HideInInspector]
    public PoliceAsPlayer_DeathMode_Common policeAsPlayerDeathMode_Common_Script;
    [HideInInspector]
    public PoliceAsPlayer_DeathMode policeAsPlayerDeathMode_EndlessScript;
    [HideInInspector]
    public PoliceAsPlayer_DeathMode_DoubleAttack policeAsPlayerDeathMode_DoubleAttackScript;
    /// <summary>
    /// Set in Start when the police is the player in dash or multiplayer; ReviveGameAfterCountDown
    /// calls its ReviveGame in endless dash.
    /// </summary>
    [HideInInspector]
    public PoliceAsPlayer policeAsPlayerScript;
    [HideInInspector]
    public TaxiAsOpponent_DeathMode taxiAsOpponentDeathMode_Script;
    [HideInInspector]
    public TaxiAsOpponent_DeathMode_DoubleAttack taxiAsOpponentDeathModeDoubleAttack_Script;
    /// <summary>
    /// Weapons fired once per press in double attack mode; the chosen one is stored in
    /// oneShotWeaponSelected by the selection methods below.
    /// </summary>
    public enum DOUBLE_ATTACK_WEAPONS_ONE_SHOT
    {
        BAZOOKA, PLASMAGUN, ROCKET_LAUNCHER, DUAL_ROCKET_LAUNCHER, QUAD_ROCKET_LAUNCHER  //machinegun is multishot weapon
    }

    /// <summary>
    /// Continuous-fire weapons for double attack mode, stored in multiShotWeaponSelected.
    /// </summary>
    public enum DOUBLE_ATTACK_WEAPONS_MULTI_SHOT
    {
        MACHINE_GUN, SOLO_GUN, PLASMA_MINI_GUN, PLASMA_BEAM, PLASMA_BEAM_HEAVY
    }
    /////////////////////GAME END MENU/////////////////////
    public GameObject gameEndMenu, reviveMenu_Hunt, pauseMenuPanel, insufficientCoinsScreen;

    // UI MOTION SPRITES..................
    public Text coinsText, speedText;

    /// <summary>
    /// Health bar graphics, switched on in OnEnable for dash, multiplayer and death modes and off
    /// for escape and any other mode.
    /// </summary>
    public Image healthBGPolice, healthBGTaxi;

    /// <summary>
    /// Shows levelScore_HUNTMODE, rewritten by Update each frame in hunt, death and escape modes.
    /// </summary>
    public Text scoreText;
    public Image healthFillbar_Police, healthFillbar_Taxi;

    public Text taxiEliminateBonus, policeEliminateBonus;

    /// <summary>
    /// Pool of floating damage texts; ToggleTaxiHealthReducedTexts hides them all or shows the
    /// first hidden one.
    /// </summary>
    public List<Text> taxiHealthReducedTextList;

    float startPlayerCarPositionZ;
    //script attached to the main camera.............
    public carCamera camScript;
    //......................generate traffic cars from this point.........
    public float trafficStartingPoint;

    public GameObject warpObject, ingameMenu;


    List<bool> listOfBools = new List<bool>();
    /// <summary>
    /// Set in Start from the spawned player car and linked back to this controller; Update reads
    /// its speed every frame, and Unity runs Start before the first Update.
    /// </summary>
    public PlayerCarGeneral playerCarScript;
    [HideInInspector]
    public static int levelScore_HUNTMODE;

    public GameObject suspectNeutralizedPanel, policeNeutralizedPanel, challengeModeResult;
    public Text challengeModeResultText, challengeModeRewardText;
    [HideInInspector]
    public int numOfSuspectsEliminated, numOfPoliceEliminated;

    public GameObject healthBarPolicePanel, healthBarTaxiPanel;

    /// <summary>
    /// Target score for the chase banner, loaded from the saved best score in UpdateChaseObject;
    /// Update shows how far the current score is below it.
    /// </summary>
    long scoreToBeChased;
    public GameObject chaseObject;
    public Text chaseUserName, chaseUserScore;
    public Image chaseUserPic;

    //DOUBLE ATTACK
    public GameObject fireBazookaButton, fireMachineGunButton;

    /// <summary>
    /// Carries fractions of a second between frames for the escape countdown.
    /// </summary>
    float elapsedTime;
    //////////////////FOR DETECTING INPUT ON DEATH MODE////////////////
    public GameObject weaponsPanel;//reference taken from _UIContainer in Inspector...........
    /// <summary>
    /// Slot rectangles for the two equipped weapons; OnEnable saves their positions so
    /// UpdateWeaponButtons can move the chosen weapon buttons onto them.
    /// </summary>
    public RectTransform weapon1Button, weapon2Button;//reference taken from _UIContainer in Inspector...........

    public GameObject weaponButton_Bazooka,
                        weaponButton_MachineGun,
                        weaponButton_SoloGun,
                        weaponButton_PlasmaGun,
                        weaponButton_TaserGun,
                        weaponButton_LaserGun,
                        weaponButton_PlasmaMiniGun,
                        weaponButton_RocketLauncher,
                        weaponButton_DualRocketLauncher,
                        weaponButton_QuadRocketLauncher,
                        weaponButton_PlasmaBeam,
                        weaponButton_PlasmaBeamHeavy;
    public GameObject weaponsButton;
    /// <summary>
    /// Set outside this class; onGameEnd does not read it.
    /// </summary>
    [HideInInspector]
    public bool isGameWon;
    public Text enemiesEliminatedText;
    [HideInInspector]
    public int enemiesEliminatedCount;
    /// <summary>
    /// Saved slot positions, taken in OnEnable before Start calls UpdateWeaponButtons, so the
    /// buttons are placed on the original slot spots.
    /// </summary>
    Vector3 weapon1ButtonPos, weapon2ButtonPos;

    public Image taxiHealthBarImage;
    public Image opponentBackArrow;
    public Text opponentBackArrowText;

    /// <summary>
    /// Scene helicopter; Start hides it, then shows it above the opponent and sets it to follow
    /// that opponent in dash and death modes.
    /// </summary>
    public GameObject helicoptor;

    /// <summary>
    /// Resets the run and wires events each time the object is enabled. Statics such as isGameEnded
    /// and the arrow flags keep values across scenes, so they are cleared here rather than relying
    /// on field initializers.
    /// </summary>
    void OnEnable()
    {
        Application.targetFrameRate = 60;
        // Registers this controller with the shared manager; OnDisable clears the link so others
        // do not reach a disabled controller.
        GeneralManager.instance.gamePlayController = this;

        AdMob.instance.HideBanner();

        // Counters feeding the score formula in Update start from zero for every run.
        overtookVehicles = 0;
        levelScore_HUNTMODE = 0;
        numOfSuspectsEliminated = 0;
        numOfPoliceEliminated = 0;
        clickHereMessage.SetActive(false);


        //For touch controls
        isLeftArrowButtonPressed = false;
        isRightArrowButtonPressed = false;


        ingameMenu.SetActive(false);
        // Escape countdown restarts at 100 seconds, shown as 01:40.
        totalSeconds = 100;

        //initially smallest possible values to create at the beginning of game...........
        GeneralManager.instance.reviveAmount = Convert.ToInt32(FirebaseRemoteConfigManager.instance.GetRemoteConfigStringVal("Initial_Revive_Cost"));
        // Hides every damage text; the hide branch needs no taxi position, so it is safe to call
        // before Start has spawned one.
        ToggleTaxiHealthReducedTexts(false, string.Empty);

        warpObject.SetActive(false);
        // Positions are captured before any weapon button is moved, so UpdateWeaponButtons always
        // moves buttons onto the original slot places.
        weapon1ButtonPos = weapon1Button.position;
        weapon2ButtonPos = weapon2Button.position;

        // HUD layout by mode. Escape is tested first by main mode, the other branches by sub mode;
        // the double attack branch also needs DEATH_MODE as the main mode. Only death and double
        // attack modes show fire and weapons buttons, and any mode not matched gets the
        // escape-style layout with coins and no health bars.
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            coinsText.enabled = true;
            coinsTextBG.enabled = true;
            coinsTextTitle.enabled = true;


            healthBGTaxi.enabled = false;
            healthBGPolice.enabled = false;
            healthFillbar_Police.enabled = false;
            healthFillbar_Taxi.enabled = false;

            taxiEliminateBonus.gameObject.SetActive(false);
            policeEliminateBonus.gameObject.SetActive(false);
            challengeModeResult.SetActive(false);
            fireBazookaButton.SetActive(false);
            fireMachineGunButton.SetActive(false);
            weaponsButton.SetActive(false);



        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
        {

            healthBGTaxi.enabled = true;
            healthBGPolice.enabled = true;
            healthFillbar_Police.enabled = true;
            healthFillbar_Taxi.enabled = true;

            taxiEliminateBonus.gameObject.SetActive(false);
            policeEliminateBonus.gameObject.SetActive(false);
            challengeModeResult.SetActive(false);
            fireBazookaButton.SetActive(false);
            fireMachineGunButton.SetActive(false);
            weaponsButton.SetActive(false);

        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
        {

            healthBGTaxi.enabled = true;
            healthBGPolice.enabled = true;
            healthFillbar_Police.enabled = true;
            healthFillbar_Taxi.enabled = true;

            taxiEliminateBonus.gameObject.SetActive(false);
            policeEliminateBonus.gameObject.SetActive(false);
            challengeModeResult.SetActive(false);
            fireBazookaButton.SetActive(true);
            fireMachineGunButton.SetActive(true);
            weaponsButton.SetActive(true);

        }
        else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE &&
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            healthBGTaxi.enabled = true;
            healthBGPolice.enabled = true;
            healthFillbar_Police.enabled = true;
            healthFillbar_Taxi.enabled = true;

            taxiEliminateBonus.gameObject.SetActive(false);
            policeEliminateBonus.gameObject.SetActive(false);
            challengeModeResult.SetActive(false);
            fireBazookaButton.SetActive(true);
            fireMachineGunButton.SetActive(true);
            weaponsButton.SetActive(true);
        }
        else
        {
            coinsText.enabled = true;
            coinsTextBG.enabled = true;
            coinsTextTitle.enabled = true;


            healthBGTaxi.enabled = false;
            healthBGPolice.enabled = false;
            healthFillbar_Police.enabled = false;
            healthFillbar_Taxi.enabled = false;

            taxiEliminateBonus.gameObject.SetActive(false);
            policeEliminateBonus.gameObject.SetActive(false);
            challengeModeResult.SetActive(false);
            fireBazookaButton.SetActive(false);
            fireMachineGunButton.SetActive(false);
            weaponsButton.SetActive(false);

        }
        //initial score.............
        enemiesEliminatedText.text = "0";
        //ALWAYS KEEP THESE PANELS OFF AT START...............
        overtakeReward1.SetActive(false);
        overtakeScore1.SetActive(false);
        overtakeReward2.SetActive(false);
        overtakeScore2.SetActive(false);
        overtakeReward3.SetActive(false);
        overtakeScore3.SetActive(false);
        overtakeReward4.SetActive(false);
        overtakeScore4.SetActive(false);

        // Cleared here as well as on revive so the Update work and spawners run again in a new
        // session.
        isGameEnded = false;

        // Subscribes onGameEnd to the gameEnded event of the player class for this mode. OnDisable
        // removes it through the same chain, so the mode statics must hold the same values at
        // disable time or the wrong event is unhooked. In dash modes a hunt role other than police
        // or taxi subscribes nothing.
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            playerCarControl.gameEnded += onGameEnd;
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
        {
            if (MultiplayerManager.instance.currentMultiplayerRole == MultiplayerManager.MultiplayerModeType.POLICE_AS_PLAYER)
            {
                PoliceAsPlayer.gameEnded += onGameEnd;
            }
            else
            {
                TaxiAsPlayerInMultiplayer.gameEnded += onGameEnd;
            }
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                PoliceAsPlayer.gameEnded += onGameEnd;
            }
            else if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.TAXI_AS_PLAYER)
            {
                TaxiAsPlayer.gameEnded += onGameEnd;
            }
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
        {
            PoliceAsPlayer_DeathMode.gameEnded += onGameEnd;
        }

        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            PoliceAsPlayer_DeathMode_DoubleAttack.gameEnded += onGameEnd;
        }

        // Clears the magnet power flag so a magnet from an earlier run does not carry over.
        coinControl.isONMagetPower = false;

        GoogleAnalyticsV4.instance.LogScreen("Ingame");

        isNitrousOn = false;

        // End, pause and coin popups start hidden; onGameEnd and the pause path show them later.
        reviveMenu_Hunt.SetActive(false);
        pauseMenuPanel.SetActive(false);
        insufficientCoinsScreen.SetActive(false);

        // Powerups appear only in sub modes outside this list: first 30 seconds after enabling,
        // then every 15 seconds, until CancelInvoke in onGameEnd stops the repeat.
        if (MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE &&
            MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.MULTIPLAYER &&
            MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE &&
            MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE &&
           MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE &&
            MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE)
        {
            InvokeRepeating("generatePowerups", 30.0f, 15.0f);
        }

        suspectNeutralizedPanel.SetActive(false);
        policeNeutralizedPanel.SetActive(false);

        // Only endless dash shows a score to chase; UpdateChaseObject fills or hides the banner.
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE)
        {
            UpdateChaseObject();
        }

        // Ad background handlers are added here and removed in OnDisable, so the pair stays
        // balanced across enable cycles.
        AdMob.ShowBGForAd += ShowBGImageForAd;
        AdMob.RemoveBGForAd += RemoveBGImageForAd;

        // The arsenal tutorial message shows only when the stored counter is exactly 1.
        if (PlayerPrefs.GetInt("EndOfSessionCounter", 0) == 1)
        {
            tutorialManager.tutorialStep3Arsenal_MessageBox.SetActive(true);
        }

    }


    /// <summary>
    /// Shows a backdrop while an ad is up; paired with RemoveBGImageForAd.
    /// </summary>
    void ShowBGImageForAd(object obj, EventArgs args)
    {
        bgForAd.SetActive(true);
    }

    void RemoveBGImageForAd(object obj, EventArgs args)
    {
        bgForAd.SetActive(false);
    }

    public GameObject bgForAd;
    /// <summary>
    /// Callers raise enemiesEliminatedCount first; this writes the number and gives the text a 1.4
    /// second punch scale of 2 on each axis.
    /// </summary>
    public void UpdateEnemiesEliminatedCount()
    {
        enemiesEliminatedText.text = enemiesEliminatedCount.ToString();
        iTween.PunchScale(enemiesEliminatedText.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 1.4f);
    }

    /// <summary>
    /// Fills the chase banner with the player's own saved best score. Death modes and challenge
    /// dash hide it outright. When the check on MultiplayerManager says not ready, the saved best
    /// for the current hunt role is used, and a best of 0 or no saved value hides the banner; when
    /// it says ready, nothing here changes. Example: police best 12000 sets the name to You and the
    /// target to 12000.
    /// </summary>
    public void UpdateChaseObject()
    {
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            chaseObject.SetActive(false);
            return;
        }

        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            chaseObject.SetActive(false);
            return;
        }

        // Any hunt role other than police falls into the taxi branch and uses the taxi best score.
        if (MultiplayerManager.instance.IsGPGSReadyToUse() == false)
        {
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                if (PlayerPrefs.GetInt("HuntModeBestScore_POLICE_AS_PLAYER", 0) > 0)
                {
                    chaseUserName.text = "You";
                    scoreToBeChased = PlayerPrefs.GetInt("HuntModeBestScore_POLICE_AS_PLAYER", 0);
                    chaseUserScore.text = scoreToBeChased.ToString();
                }
                else
                {
                    chaseObject.SetActive(false);
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("HuntModeBestScore_TAXI_AS_PLAYER", 0) > 0)
                {
                    chaseUserName.text = "You";
                    scoreToBeChased = PlayerPrefs.GetInt("HuntModeBestScore_TAXI_AS_PLAYER", 0);
                    chaseUserScore.text = scoreToBeChased.ToString();
                }
                else
                {
                    chaseObject.SetActive(false);
                }
            }
        }
        else if (MultiplayerManager.instance.IsGPGSReadyToUse() == true)
        {
        }
    }

    IEnumerator GoBack()
    {
        for (int i = 0; i < 10; i++)
        {
            chaseObject.transform.localPosition = new Vector3(chaseObject.transform.localPosition.x + 2.0f, chaseObject.transform.localPosition.y, chaseObject.transform.localPosition.z);
            if (i == 9)
            {

                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Undoes what OnEnable hooked: ad handlers, the gameEnded subscription for the mode and the
    /// manager link, and stops the mission timer.
    /// </summary>
    void OnDisable()
    {

        AdMob.ShowBGForAd -= ShowBGImageForAd;
        AdMob.RemoveBGForAd -= RemoveBGImageForAd;


        //to manage timers of missions..........
        MissionManager.instance.enableTimer = false;


        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            playerCarControl.gameEnded -= onGameEnd;
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
        {
            if (MultiplayerManager.instance.currentMultiplayerRole == MultiplayerManager.MultiplayerModeType.POLICE_AS_PLAYER)
            {
                PoliceAsPlayer.gameEnded -= onGameEnd;
            }
            else
            {
                TaxiAsPlayerInMultiplayer.gameEnded -= onGameEnd;
            }
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                PoliceAsPlayer.gameEnded -= onGameEnd;
            }
            else if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.TAXI_AS_PLAYER)
            {
                TaxiAsPlayer.gameEnded -= onGameEnd;
            }
        }

        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
        {
            PoliceAsPlayer_DeathMode.gameEnded -= onGameEnd;
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            PoliceAsPlayer_DeathMode_DoubleAttack.gameEnded -= onGameEnd;
        }
        GeneralManager.instance.gamePlayController = null;
    }

    /// <summary>
    /// Handler for the player's gameEnded event. It stops the mission timer, hides the in-game menu
    /// and cancels the powerup repeat; coroutines started with StartCoroutine keep running.
    /// Multiplayer, challenge dash, challenge death and escape open the end menu, while endless
    /// dash, endless death and double attack open the revive menu.
    /// </summary>
    void onGameEnd(object obj, System.EventArgs args)
    {
        challengeModeResult.SetActive(false);
        //to manage timers of missions..........
        MissionManager.instance.enableTimer = false;
        ingameMenu.SetActive(false);
        // CancelInvoke stops only Invoke-based calls such as generatePowerups, not coroutines.
        CancelInvoke();

        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
        {
            gameEndMenu.SetActive(true);
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            reviveMenu_Hunt.SetActive(true);
        }
        else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            gameEndMenu.SetActive(true);
        }
    }


    /// <summary>
    /// Runs before OnEnable and Start: registers with the manager, builds the raycast mask used by
    /// every weapon shot, and spawns the level prefab for the current level.
    /// </summary>
    void Awake()
    {

        GeneralManager.instance.gamePlayController = this;

        //oppponent layer number
        opponentLayer = LayerMask.NameToLayer("Opponent");
        //CollidableObjects layer number.......
        collidableObjectsLayer = LayerMask.NameToLayer("AmmoCollidable");

        // Example: with Opponent on layer 8 and AmmoCollidable on layer 9 the masks are 256 and
        // 512 and the combined mask is 768, so shots hit only those two layers. If a name is
        // missing NameToLayer returns -1, and in C# 1 << -1 shifts by 31, giving the sign bit.
        int opponentLayerMask = 1 << opponentLayer;
        int collidableObjectsLayerMask = 1 << collidableObjectsLayer;
        finalMaskLayer_OpponentAndCollidableObjects = opponentLayerMask | collidableObjectsLayerMask;

        // One level prefab per level enum; Resources.Load returns null when no asset is at the
        // path, and Instantiate then throws. A level not in this list leaves myLevel null.
        if (LevelManager.instance.currentLevel == LevelManager.Level.LEVEL_CITY)
        {
            myLevel = Instantiate(Resources.Load("Levels/CityLevel")) as GameObject;
        }
        else if (LevelManager.instance.currentLevel == LevelManager.Level.LEVEL_SNOW)
        {
            myLevel = Instantiate(Resources.Load("Levels/SnowLevel")) as GameObject;
        }
        else if (LevelManager.instance.currentLevel == LevelManager.Level.LEVEL_DESSERT)
        {
            myLevel = Instantiate(Resources.Load("Levels/DessertLevel")) as GameObject;
        }
        else if (LevelManager.instance.currentLevel == LevelManager.Level.LEVEL_HIGHWAY)
        {
            myLevel = Instantiate(Resources.Load("Levels/HighwayLevel")) as GameObject;
        }



        // Multi-touch lets steering and fire buttons be pressed at the same time.
        Input.multiTouchEnabled = true;
        // Brakes start released; the traffic and coin spawners read this flag.
        UIControl.isBrakesOn = false;//initially always false.........
    }

    void GenerateTaxi()
    {
    }

    /// <summary>
    /// Spawns the player and opponent for multiplayer, dash and death modes and points the
    /// helicopter at the opponent. The lines after this branch assume playerObj is already set.
    /// </summary>
    void Start()
    {
        // The inspector value takes priority; the main camera's component is used only when none
        // was set.
        if (camScript == null)
        { //if not already specified from inspector
            camScript = Camera.main.GetComponent<carCamera>();
        }

        // Hidden by default so escape and multiplayer runs have no helicopter; the dash and death
        // branches turn it on.
        helicoptor.SetActive(false);

        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
        {
            // This player's car by role; the opponent's car is placed by what the other player sends.
            if (MultiplayerManager.instance.currentMultiplayerRole == MultiplayerManager.MultiplayerModeType.POLICE_AS_PLAYER)
            {
                // The police player also gets policeAsPlayerScript so later code can reach its
                // PoliceAsPlayer component.
                playerObj = Instantiate(policeAsPlayerInMultiplayer);
                policeAsPlayerScript = playerObj.GetComponent<PoliceAsPlayer>();
                Instantiate(taxiAsMultiplayerOpponent);
            }
            else
            {
                playerObj = Instantiate(taxiAsPlayerInMultiplayer);
                Instantiate(policeAsMultiplayerOpponent);
            }
        }
        else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {

        }
        else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE)
        {
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                // Dash police: the taxi opponent's health bar anchor is kept for damage texts, and
                // the helicopter starts on the taxi and follows it.
                playerObj = Instantiate(policeAsPlayer);
                policeAsPlayerScript = playerObj.GetComponent<PoliceAsPlayer>();

                GameObject taxiOpp = Instantiate(taxiAsOpponent);
                activeTaxiTransform = taxiOpp.GetComponent<TaxiAsOpponent>().posOfHealthBar;



                helicoptor.SetActive(true);
                helicoptor.transform.position = taxiOpp.transform.position;
                helicoptor.GetComponent<Helicoptor>().vehicleToFollow = taxiOpp.transform;
            }
            else
            {
                // Dash taxi: no taxi anchor is set here, so activeTaxiTransform stays unset and
                // only the helicopter is tied to the police opponent.
                playerObj = Instantiate(taxiAsPlayer);
                GameObject policeOpp = Instantiate(policeAsOpponent);

                helicoptor.SetActive(true);
                helicoptor.transform.position = policeOpp.transform.position;
                helicoptor.GetComponent<Helicoptor>().vehicleToFollow = policeOpp.transform;
            }

        }
        else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {




            // Death modes keep both the common script (gun mouths, upper body) and the
            // mode-specific one used for revive; the taxi opponent's health bar anchor is kept for
            // damage texts.
            if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE)
            {
                playerObj = Instantiate(policeAsPlayer_DeathMode);
                policeAsPlayerDeathMode_Common_Script = playerObj.GetComponent<PoliceAsPlayer_DeathMode_Common>();
                policeAsPlayerDeathMode_EndlessScript = playerObj.GetComponent<PoliceAsPlayer_DeathMode>();

                GameObject taxiOpp = Instantiate(taxiAsOpponent_DeathMode);
                taxiAsOpponentDeathMode_Script = taxiOpp.GetComponent<TaxiAsOpponent_DeathMode>();
                activeTaxiTransform = taxiAsOpponentDeathMode_Script.posOfHealthBar;

                helicoptor.SetActive(true);
                helicoptor.transform.position = taxiOpp.transform.position;
                helicoptor.GetComponent<Helicoptor>().vehicleToFollow = taxiOpp.transform;
            }
            else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
            {
                playerObj = Instantiate(policeAsPlayer_DeathMode_DoubleAttack);
                policeAsPlayerDeathMode_Common_Script = playerObj.GetComponent<PoliceAsPlayer_DeathMode_Common>();
                policeAsPlayerDeathMode_DoubleAttackScript = playerObj.GetComponent<PoliceAsPlayer_DeathMode_DoubleAttack>();

                GameObject taxiOpp = Instantiate(taxiAsOpponent_DeathMode_DoubleAttack);
                taxiAsOpponentDeathModeDoubleAttack_Script = taxiOpp.GetComponent<TaxiAsOpponent_DeathMode_DoubleAttack>();
                activeTaxiTransform = taxiAsOpponentDeathModeDoubleAttack_Script.posOfHealthBar;

                helicoptor.SetActive(true);
                helicoptor.transform.position = taxiOpp.transform.position;
                helicoptor.GetComponent<Helicoptor>().vehicleToFollow = taxiOpp.transform;
            }
        }

        // From here playerObj must not be null, so each mode needs a branch above that spawns it.
        startPlayerCarPositionZ = playerObj.transform.position.z;//initial position of player car.........
        camScript.targetTrans = playerObj.transform;//tell camera which car to focus on...........




        // Two-way link: the car script can reach this controller and Update reads the car's speed.
        playerCarScript = playerObj.GetComponent<PlayerCarGeneral>();
        playerCarScript.gamePlayController = this;

        //need only one coroutine to call different types of traffic cars........
        StopCoroutine(StartGeneratingTrafficCar());
        // One coroutine drives traffic in every mode; it waits 2 seconds before its first spawn.
        StartCoroutine(StartGeneratingTrafficCar());

        // The mission objects come only where the police player's car counts them.
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE && MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
        {
            // Three separate loops, each with its own random 15 to 39 second delay, so cones,
            // drums and hay bundles spawn independently.
            StartCoroutine(GenerateMissionObject_Cones());
            StartCoroutine(GenerateMissionObject_Drums());
            StartCoroutine(GenerateMissionObject_Haybundles());
        }

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            // Coin drops exist only in escape mode.
            StopCoroutine(GenerateCoins());
            StartCoroutine(GenerateCoins());
        }

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            // Needs policeAsPlayerDeathMode_Common_Script, which only the death branches set, so
            // weapon buttons are set up for death mode only.
            UpdateWeaponButtons();
        }


    }

    //for death mode...........................
    public void DoubleAttack_BazookaSelected()
    {
        // Button handler for double attack: records the one-shot weapon choice.
        oneShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_ONE_SHOT.BAZOOKA;
    }
    public void DoubleAttack_PlasmaGunSelected()
    {
        oneShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_ONE_SHOT.PLASMAGUN;
    }
    public void DoubleAttack_RocketSelected()
    {
        oneShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_ONE_SHOT.ROCKET_LAUNCHER;
    }
    public void DoubleAttack_DualSelected()
    {
        oneShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_ONE_SHOT.DUAL_ROCKET_LAUNCHER;
    }
    public void DoubleAttack_QuadSelected()
    {
        oneShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_ONE_SHOT.QUAD_ROCKET_LAUNCHER;
    }


    ////////////FOR DOUBLE ATTACK DEATH MODE
    [HideInInspector]
    public DOUBLE_ATTACK_WEAPONS_ONE_SHOT oneShotWeaponSelected;
    [HideInInspector]
    public DOUBLE_ATTACK_WEAPONS_MULTI_SHOT multiShotWeaponSelected;

    //for single machine gun and multiple machine guns........
    public void DoubleAttack_MachineGunSelected()
    {
        // Button handler for double attack: records the multi-shot weapon choice.
        multiShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.MACHINE_GUN;
    }
    public void DoubleAttack_SoloGunSelected()
    {
        multiShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.SOLO_GUN;
    }
    public void DoubleAttack_PlasmaMiniGunSelected()
    {
        multiShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_MINI_GUN;
    }
    public void DoubleAttack_PlasmaBeamSelected()
    {
        multiShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_BEAM;
    }
    public void DoubleAttack_PlasmaBeamHeavySelected()
    {
        multiShotWeaponSelected = DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_BEAM_HEAVY;
    }
    /// <summary>
    /// Opens the weapon choice panel; Update's Escape handling closes it through its cancel button
    /// while it is open.
    /// </summary>
    public void WeaponsButtonPressed()
    {
        weaponsPanel.SetActive(true);
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Fires one rocket from the death-mode rocket gun mouth along the upper body's forward facing,
    /// at the speed WeaponManager gives for rockets, hitting only opponent and ammo-collidable
    /// layers, then shakes the 3D camera by 0.25 units for 0.3 seconds. Paused or non-death modes
    /// do nothing.
    /// </summary>
    public void FireRocketLauncher()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.FireRocketLauncher(policeAsPlayerDeathMode_Common_Script.weapon3D_RocketLauncher_GunMouth.transform.position,
                                                                 policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                                 WeaponManager.instance.GetWeaponSpeedAmount(WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER),
                                                                 finalMaskLayer_OpponentAndCollidableObjects,
                                                                 GeneralManager.SHOOTER.POLICE);
            iTween.ShakePosition(main3DCamera.gameObject, new Vector3(0.25f, 0.25f, 0.25f), 0.3f);
        }
    }

    /// <summary>
    /// Starts a two-shot burst; pause is checked only at the press, not between the shots.
    /// </summary>
    public void FireDualRocketLauncher()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            StartCoroutine(StartDualRocketLauncher());
        }
    }

    /// <summary>
    /// Shot 0 fires at once and each later shot waits 0.5 seconds first, so two shots land at 0 and
    /// 0.5 seconds, each with its own camera shake.
    /// </summary>
    IEnumerator StartDualRocketLauncher()
    {
        for (int shot = 0; shot < 2; shot++)
        {
            if (shot > 0)
            {
                yield return new WaitForSeconds(0.5f);
            }
            Forge3D.F3DFXController.instance.FireDualRocketLauncher(policeAsPlayerDeathMode_Common_Script.weapon3D_DualRocketLauncher_GunMouth.transform.position,
                                                                     policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                                     WeaponManager.instance.GetWeaponSpeedAmount(WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER),
                                                                     finalMaskLayer_OpponentAndCollidableObjects,
                                                                     GeneralManager.SHOOTER.POLICE);
            iTween.ShakePosition(main3DCamera.gameObject, new Vector3(0.25f, 0.25f, 0.25f), 0.3f);
        }
    }

    /// <summary>
    /// Starts a four-shot burst; pause is checked only at the press.
    /// </summary>
    public void FireQuadRocketLauncher()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            StartCoroutine(StartQuadRocketLauncher());
        }
    }

    /// <summary>
    /// Same timing as the dual burst with four shots: at 0, 0.5, 1.0 and 1.5 seconds.
    /// </summary>
    IEnumerator StartQuadRocketLauncher()
    {
        for (int shot = 0; shot < 4; shot++)
        {
            if (shot > 0)
            {
                yield return new WaitForSeconds(0.5f);
            }
            Forge3D.F3DFXController.instance.FireQuadRocketLauncher(policeAsPlayerDeathMode_Common_Script.weapon3D_QuadRocketLauncher_GunMouth.transform.position,
                                                                     policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                                     WeaponManager.instance.GetWeaponSpeedAmount(WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER),
                                                                     finalMaskLayer_OpponentAndCollidableObjects,
                                                                     GeneralManager.SHOOTER.POLICE);
            iTween.ShakePosition(main3DCamera.gameObject, new Vector3(0.25f, 0.25f, 0.25f), 0.3f);
        }
    }

    /// <summary>
    /// Started by each tutorial bazooka or machine-gun press. After one second it checks the
    /// totals: at least 2 bazooka and 5 machine-gun shots while the current step is the shoot step
    /// and the next step is not done. Example: five machine-gun presses then a second bazooka press
    /// move the tutorial on one second after that press, logging the events and saving the flag
    /// first.
    /// </summary>
    IEnumerator CheckStateChange()
    {
        yield return new WaitForSeconds(1.0f);

        if (tutorialManager.bazookaCount_Tutorial >= 2 &&
            tutorialManager.machineGunCount_Tutorial >= 5 &&
            GeneralManager.instance.GetCurrentTutorialStep() == TutorialManager.TUTORIAL_STEPS.STEP_2_SHOOT &&
            tutorialManager.nextTutorialStep != TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE)
        {
            GoogleAnalyticsV4.instance.LogEvent("TUTORIAL_NEW:AMMO_FIRED");
            GoogleAnalyticsV4.instance.LogFirebaseEvent("TUTORIAL_NEW_AMMO_FIRED");
            PlayerPrefs.SetInt("TUTORIAL_NEW:AMMO_FIRED", 1);
            tutorialManager.GotoNextTutorialStep();
        }
    }

    /// <summary>
    /// During the shoot tutorial step each press disables the bazooka hint, counts the shot and
    /// schedules a progress check. The shot itself fires only in death mode, and this F3D call
    /// takes the layer mask before the speed, unlike the rocket calls.
    /// </summary>
    public void FireBazooka()
    {
        if (UIControl.isGamePaused)
            return;

        if (!GeneralManager.instance.IsEntireTutorialDone() &&
            GeneralManager.instance.GetCurrentTutorialStep() == TutorialManager.TUTORIAL_STEPS.STEP_2_SHOOT)
        {
            tutorialManager.DisableBazookaButtonTutorial();
            tutorialManager.bazookaCount_Tutorial++;
            StartCoroutine(CheckStateChange());
        }

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.FireBazooka(policeAsPlayerDeathMode_Common_Script.weapon3D_Bazooka_GunMouth.transform.position,
                                                          policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                          finalMaskLayer_OpponentAndCollidableObjects,
                                                          WeaponManager.instance.GetWeaponSpeedAmount(WeaponManager.WEAPON_TYPE.BAZOOKA),
                                                          GeneralManager.SHOOTER.POLICE);
        }
    }

    /// <summary>
    /// Fires from the solo gun mouth at a fixed speed of 2400 rather than a WeaponManager value.
    /// </summary>
    public void FireSoloGun()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.FireSoloGun(policeAsPlayerDeathMode_Common_Script.weapon3D_SoloGun_GunMouth.transform.position,
                                                          policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                          2400,
                                                          finalMaskLayer_OpponentAndCollidableObjects,
                                                          GeneralManager.SHOOTER.POLICE);
        }
    }

    /// <summary>
    /// Like FireBazooka for the machine gun: counts tutorial shots during the shoot step, then
    /// fires a Vulcan shot at fixed speed 2400 in death mode.
    /// </summary>
    public void FireMachineGun()
    {
        if (UIControl.isGamePaused)
            return;

        if (!GeneralManager.instance.IsEntireTutorialDone() &&
            GeneralManager.instance.GetCurrentTutorialStep() == TutorialManager.TUTORIAL_STEPS.STEP_2_SHOOT)
        {
            tutorialManager.DisableMachineGunButtonTutorial();
            tutorialManager.machineGunCount_Tutorial++;
            StartCoroutine(CheckStateChange());
        }

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.VulcanForMachineGun(policeAsPlayerDeathMode_Common_Script.weapon3D_MachineGun_GunMouth.transform.position,
                                                                  policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                                  2400,
                                                                  finalMaskLayer_OpponentAndCollidableObjects,
                                                                  GeneralManager.SHOOTER.POLICE);
        }
    }

    /// <summary>
    /// Plasma gun shot at the speed WeaponManager gives for PLASMA_GUN.
    /// </summary>
    public void FirePlasmaGun()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.PlasmaGun(policeAsPlayerDeathMode_Common_Script.weapon3D_PlasmaGun_GunMouth.transform.position,
                                                        policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                        WeaponManager.instance.GetWeaponSpeedAmount(WeaponManager.WEAPON_TYPE.PLASMA_GUN),
                                                        finalMaskLayer_OpponentAndCollidableObjects,
                                                        GeneralManager.SHOOTER.POLICE);
        }
    }

    /// <summary>
    /// Plasma mini gun shot at a fixed speed of 1300.
    /// </summary>
    public void FirePlasmaMiniGun()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.PlasmaMiniGun(policeAsPlayerDeathMode_Common_Script.weapon3D_PlasmaMiniGun_GunMouth.transform.position,
                                                            policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                            1300,
                                                            finalMaskLayer_OpponentAndCollidableObjects,
                                                            GeneralManager.SHOOTER.POLICE);
        }
    }

    /// <summary>
    /// Returns the beam transform from the effects controller so the caller can keep hold of the
    /// beam; returns null when paused or outside death mode, so callers must check for null.
    /// </summary>
    public Transform FirePlasmaCanon()
    {
        if (UIControl.isGamePaused)
            return null;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            return Forge3D.F3DFXController.instance.PlasmaBeam(policeAsPlayerDeathMode_Common_Script.weapon3D_PlasmaBeam_GunMouth.transform.position,
                                                                policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                                finalMaskLayer_OpponentAndCollidableObjects,
                                                                GeneralManager.SHOOTER.POLICE);
        }
        return null;
    }

    /// <summary>
    /// Laser and taser shots pass only a position and direction; no speed, mask or shooter is
    /// given.
    /// </summary>
    public void FireLaserGun()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.LaserImpulse(policeAsPlayerDeathMode_Common_Script.weapon3D_PlasmaGun_GunMouth.transform.position,
                                                           policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward);
        }
    }

    public void FireTaserGun()
    {
        if (UIControl.isGamePaused)
            return;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            Forge3D.F3DFXController.instance.FireTaserGun(policeAsPlayerDeathMode_Common_Script.weapon3D_TaserGun_GunMouth.transform.position,
                                                           policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward);
        }
    }

    /// <summary>
    /// Same contract as FirePlasmaCanon for the heavy beam: a transform while firing, null when
    /// paused or outside death mode.
    /// </summary>
    public Transform FirePlasmaBeamHeavy()
    {
        if (UIControl.isGamePaused)
            return null;

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            return Forge3D.F3DFXController.instance.PlasmaBeamHeavy(policeAsPlayerDeathMode_Common_Script.weapon3D_PlasmaBeamHeavy_GunMouth.transform.position,
                                                                     policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.forward,
                                                                     finalMaskLayer_OpponentAndCollidableObjects,
                                                                     GeneralManager.SHOOTER.POLICE);
        }
        return null;
    }

    /// <summary>
    /// Shows only the two equipped weapons. Every button and 3D weapon model is hidden first, then
    /// weapon1's button goes to the left slot with its model shifted to x -0.15 and weapon2's to
    /// the right slot at x +0.15. If both slots hold the same weapon, the second pass moves that
    /// single button and model to the right and the left slot is left empty. A slot value not
    /// listed shows nothing for that side.
    /// </summary>
    public void UpdateWeaponButtons()
    {
        weaponButton_Bazooka.SetActive(false);
        weaponButton_MachineGun.SetActive(false);
        weaponButton_SoloGun.SetActive(false);
        weaponButton_PlasmaGun.SetActive(false);
        weaponButton_TaserGun.SetActive(false);
        weaponButton_LaserGun.SetActive(false);
        weaponButton_PlasmaMiniGun.SetActive(false);
        weaponButton_RocketLauncher.SetActive(false);
        weaponButton_DualRocketLauncher.SetActive(false);
        weaponButton_QuadRocketLauncher.SetActive(false);
        weaponButton_PlasmaBeam.SetActive(false);
        weaponButton_PlasmaBeamHeavy.SetActive(false);

        // Short alias for the death-mode script that owns all weapon models.
        PoliceAsPlayer_DeathMode_Common common = policeAsPlayerDeathMode_Common_Script;
        common.weapon3D_Bazooka.SetActive(false);
        common.weapon3D_MachineGun.SetActive(false);
        common.weapon3D_SoloGun.SetActive(false);
        common.weapon3D_PlasmaGun.SetActive(false);
        common.weapon3D_TaserGun.SetActive(false);
        common.weapon3D_PlasmaMiniGun.SetActive(false);
        common.weapon3D_RocketLauncher.SetActive(false);
        common.weapon3D_DualRocketLauncher.SetActive(false);
        common.weapon3D_QuadRocketLauncher.SetActive(false);
        common.weapon3D_PlasmaBeam.SetActive(false);
        common.weapon3D_PlasmaBeamHeavy.SetActive(false);

        // Only x changes to pick the side; y and z keep the model's own local offset.
        Vector3 localPos;

        //first weapon on the left side.........
        if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.BAZOOKA)
        {
            weaponButton_Bazooka.SetActive(true);
            weaponButton_Bazooka.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_Bazooka.SetActive(true);
            localPos = common.weapon3D_Bazooka.transform.localPosition;
            common.weapon3D_Bazooka.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.MACHINE_GUN)
        {
            weaponButton_MachineGun.SetActive(true);
            weaponButton_MachineGun.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_MachineGun.SetActive(true);
            localPos = common.weapon3D_MachineGun.transform.localPosition;
            common.weapon3D_MachineGun.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.SOLO_GUN)
        {
            weaponButton_SoloGun.SetActive(true);
            weaponButton_SoloGun.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_SoloGun.SetActive(true);
            localPos = common.weapon3D_SoloGun.transform.localPosition;
            common.weapon3D_SoloGun.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.PLASMA_GUN)
        {
            weaponButton_PlasmaGun.SetActive(true);
            weaponButton_PlasmaGun.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_PlasmaGun.SetActive(true);
            localPos = common.weapon3D_PlasmaGun.transform.localPosition;
            common.weapon3D_PlasmaGun.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.TASER_GUN)
        {
            weaponButton_TaserGun.SetActive(true);
            weaponButton_TaserGun.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_TaserGun.SetActive(true);
            localPos = common.weapon3D_TaserGun.transform.localPosition;
            common.weapon3D_TaserGun.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.LASER_GUN)
        {
            weaponButton_LaserGun.SetActive(true);
            weaponButton_LaserGun.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_TaserGun.SetActive(true);
            localPos = common.weapon3D_TaserGun.transform.localPosition;
            common.weapon3D_TaserGun.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN)
        {
            weaponButton_PlasmaMiniGun.SetActive(true);
            weaponButton_PlasmaMiniGun.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_PlasmaMiniGun.SetActive(true);
            localPos = common.weapon3D_PlasmaMiniGun.transform.localPosition;
            common.weapon3D_PlasmaMiniGun.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER)
        {
            weaponButton_RocketLauncher.SetActive(true);
            weaponButton_RocketLauncher.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_RocketLauncher.SetActive(true);
            localPos = common.weapon3D_RocketLauncher.transform.localPosition;
            common.weapon3D_RocketLauncher.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER)
        {
            weaponButton_DualRocketLauncher.SetActive(true);
            weaponButton_DualRocketLauncher.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_DualRocketLauncher.SetActive(true);
            localPos = common.weapon3D_DualRocketLauncher.transform.localPosition;
            common.weapon3D_DualRocketLauncher.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER)
        {
            weaponButton_QuadRocketLauncher.SetActive(true);
            weaponButton_QuadRocketLauncher.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_QuadRocketLauncher.SetActive(true);
            localPos = common.weapon3D_QuadRocketLauncher.transform.localPosition;
            common.weapon3D_QuadRocketLauncher.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.PLASMA_BEAM)
        {
            weaponButton_PlasmaBeam.SetActive(true);
            weaponButton_PlasmaBeam.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_PlasmaBeam.SetActive(true);
            localPos = common.weapon3D_PlasmaBeam.transform.localPosition;
            common.weapon3D_PlasmaBeam.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon1 == WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY)
        {
            weaponButton_PlasmaBeamHeavy.SetActive(true);
            weaponButton_PlasmaBeamHeavy.GetComponent<RectTransform>().position = weapon1ButtonPos;
            common.weapon3D_PlasmaBeamHeavy.SetActive(true);
            localPos = common.weapon3D_PlasmaBeamHeavy.transform.localPosition;
            common.weapon3D_PlasmaBeamHeavy.transform.localPosition = new Vector3(-0.15f, localPos.y, localPos.z);
        }

        //second weapon on the right side.........
        if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.BAZOOKA)
        {
            // Right slot: this pass runs after the left one, so it wins when both slots name the
            // same weapon.
            weaponButton_Bazooka.SetActive(true);
            weaponButton_Bazooka.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_Bazooka.SetActive(true);
            localPos = common.weapon3D_Bazooka.transform.localPosition;
            common.weapon3D_Bazooka.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.MACHINE_GUN)
        {
            weaponButton_MachineGun.SetActive(true);
            weaponButton_MachineGun.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_MachineGun.SetActive(true);
            localPos = common.weapon3D_MachineGun.transform.localPosition;
            common.weapon3D_MachineGun.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.SOLO_GUN)
        {
            weaponButton_SoloGun.SetActive(true);
            weaponButton_SoloGun.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_SoloGun.SetActive(true);
            localPos = common.weapon3D_SoloGun.transform.localPosition;
            common.weapon3D_SoloGun.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.PLASMA_GUN)
        {
            weaponButton_PlasmaGun.SetActive(true);
            weaponButton_PlasmaGun.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_PlasmaGun.SetActive(true);
            localPos = common.weapon3D_PlasmaGun.transform.localPosition;
            common.weapon3D_PlasmaGun.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.TASER_GUN)
        {
            weaponButton_TaserGun.SetActive(true);
            weaponButton_TaserGun.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_TaserGun.SetActive(true);
            localPos = common.weapon3D_TaserGun.transform.localPosition;
            common.weapon3D_TaserGun.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.LASER_GUN)
        {
            weaponButton_LaserGun.SetActive(true);
            weaponButton_LaserGun.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_TaserGun.SetActive(true);
            localPos = common.weapon3D_TaserGun.transform.localPosition;
            common.weapon3D_TaserGun.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN)
        {
            weaponButton_PlasmaMiniGun.SetActive(true);
            weaponButton_PlasmaMiniGun.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_PlasmaMiniGun.SetActive(true);
            localPos = common.weapon3D_PlasmaMiniGun.transform.localPosition;
            common.weapon3D_PlasmaMiniGun.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER)
        {
            weaponButton_RocketLauncher.SetActive(true);
            weaponButton_RocketLauncher.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_RocketLauncher.SetActive(true);
            localPos = common.weapon3D_RocketLauncher.transform.localPosition;
            common.weapon3D_RocketLauncher.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER)
        {
            weaponButton_DualRocketLauncher.SetActive(true);
            weaponButton_DualRocketLauncher.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_DualRocketLauncher.SetActive(true);
            localPos = common.weapon3D_DualRocketLauncher.transform.localPosition;
            common.weapon3D_DualRocketLauncher.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER)
        {
            weaponButton_QuadRocketLauncher.SetActive(true);
            weaponButton_QuadRocketLauncher.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_QuadRocketLauncher.SetActive(true);
            localPos = common.weapon3D_QuadRocketLauncher.transform.localPosition;
            common.weapon3D_QuadRocketLauncher.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.PLASMA_BEAM)
        {
            weaponButton_PlasmaBeam.SetActive(true);
            weaponButton_PlasmaBeam.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_PlasmaBeam.SetActive(true);
            localPos = common.weapon3D_PlasmaBeam.transform.localPosition;
            common.weapon3D_PlasmaBeam.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
        else if (WeaponManager.instance.weapon2 == WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY)
        {
            weaponButton_PlasmaBeamHeavy.SetActive(true);
            weaponButton_PlasmaBeamHeavy.GetComponent<RectTransform>().position = weapon2ButtonPos;
            common.weapon3D_PlasmaBeamHeavy.SetActive(true);
            localPos = common.weapon3D_PlasmaBeamHeavy.transform.localPosition;
            common.weapon3D_PlasmaBeamHeavy.transform.localPosition = new Vector3(0.15f, localPos.y, localPos.z);
        }
    }

    public void ShowOvertakeReward(Vector3 screenPos)
    {
    }

    public void ShowCollidePenalty(Vector3 screenPos)
    {
    }

    void StartShowingOvertakeReward(Vector3 screenPos)
    {
    }

    /// <summary>
    /// False hides every text. True shows txt in the first hidden text only, so when all are
    /// showing the call does nothing. The spot is the taxi health anchor, projected to viewport,
    /// then to screen pixels, then scaled to canvas units. Example: on a 1920x1080 screen with a
    /// 1280-wide canvas, a screen x of 960 becomes 640, and y gets an extra 1080 / 20 = 54 added
    /// after scaling. Needs activeTaxiTransform, set only when a taxi opponent was spawned.
    /// </summary>
    public void ToggleTaxiHealthReducedTexts(bool flag, string txt = "")
    {
        if (!flag)
        {
            for (int i = 0; i < taxiHealthReducedTextList.Count; i++)
            {
                taxiHealthReducedTextList[i].gameObject.SetActive(flag);
            }
        }
        else
        {
            //use the first free text and place it above the taxi.........
            for (int i = 0; i < taxiHealthReducedTextList.Count; i++)
            {
                // The first inactive text is taken and the method returns, so each call shows at
                // most one text.
                if (!taxiHealthReducedTextList[i].gameObject.activeSelf)
                {
                    Vector3 viewportPos = main3DCamera.WorldToViewportPoint(activeTaxiTransform.position);
                    Vector3 screenPos = mainUICamera.ViewportToScreenPoint(viewportPos);
                    float canvasX = screenPos.x * (canvasUIRectTransform.rect.width / Screen.width);
                    float canvasY = canvasUIRectTransform.rect.height / Screen.height * screenPos.y + Screen.height / 20.0f;
                    taxiHealthReducedTextList[i].rectTransform.anchoredPosition = new Vector2(canvasX, canvasY);
                    taxiHealthReducedTextList[i].text = txt;
                    taxiHealthReducedTextList[i].gameObject.SetActive(true);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Per frame: steering and the speed readout run even while paused or counting down; after the
    /// early return come the escape countdown, Escape key, score, achievement tick and chase
    /// banner.
    /// </summary>
    void Update()
    {
        if (isLeftArrowButtonPressed || isRightArrowButtonPressed)
        {
            if (isRightArrowButtonPressed)
            {
                inputFactor += slotMovementFactor;
                if (inputFactor > 0.2f)
                {
                    inputFactor = 0.2f;
                }
            }
            else if (isLeftArrowButtonPressed)
            {
                inputFactor -= slotMovementFactor;
                if (inputFactor < -0.2f)
                {
                    inputFactor = -0.2f;
                }
            }
        }
        else
        {
            inputFactor = 0.0f;
        }
        // Speed shown as current speed times brake factor over the power-booster top speed, scaled
        // to 300 and truncated. Example: speed 50, brake factor 1 and booster speed 100 give 150.
        int intVal = (int)((playerCarScript.currCarSpeed * playerCarScript.brakeSpeed) / playerCarScript.POWERBOOSTER_CAR_SPEED * 300.0f);
        speedText.text = intVal.ToString();

        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || isGameEnded)
            return;

        //if it is taxi escape mode, count down the escape timer.............
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            // Whole seconds are taken out of the accumulator as they pass. Example: frames bring
            // elapsedTime to 1.02, so totalSeconds goes 100 to 99 and 0.02 carries over to the
            // next second.
            elapsedTime += Time.deltaTime;

            if (elapsedTime > 1.0f)
            {
                totalSeconds -= (int)elapsedTime;
                int minutes = (int)(totalSeconds / 60);

                string minuteLabel;

                if (minutes > 0)
                {
                    minuteLabel = "01";
                }
                else
                {
                    minuteLabel = "00";
                }

                //Getting the Seconds
                int seconds = totalSeconds % 60;
                string secondsLabel;

                if (seconds >= 10)
                {
                    secondsLabel = seconds.ToString();
                }
                else
                {
                    secondsLabel = "0" + seconds.ToString();
                }

                elapsedTime = elapsedTime - 1.0f;

                // At zero or below the player script is told time is up; the end flow is left to
                // it.
                if (totalSeconds <= 0)
                {
                    playerCarScript.TimeUp();
                }

            }
        }

        // The Escape key, also the Android back button, is ignored until the whole tutorial is
        // done. With the weapon panel open it acts as that panel's cancel; otherwise it pauses
        // through the UIControl on the object named _UIContainer.
        if (!isGameEnded && Input.GetKeyDown(KeyCode.Escape) && GeneralManager.instance.IsEntireTutorialDone() == true)
        {
            if (weaponsPanel.activeSelf == true)
            {
                weaponsPanel.transform.Find("WeaponsPanel").GetComponent<WeaponsPanel>().CancelButtonPressed();
            }
            else
            {
                GameObject myUIControlObject = GameObject.Find("_UIContainer");
                myUIControlObject.GetComponent<UIControl>().PauseGame();
            }
        }

        //hunt mode
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                // Dash score: distance / 10 plus 5000 per eliminated opponent plus 500 per
                // overtake. Example: distance 12000, 2 suspects and 3 overtakes give 1200 + 10000
                // + 1500 = 12700. The taxi role counts police eliminated instead of suspects.
                levelScore_HUNTMODE = (int)((distanceTravelled / 10.0f) + (numOfSuspectsEliminated * 5000) + (overtookVehicles * 500));
            }

            else
            {
                levelScore_HUNTMODE = (int)((distanceTravelled / 10.0f) + (numOfPoliceEliminated * 5000) + (overtookVehicles * 500));

            }
            scoreText.text = levelScore_HUNTMODE.ToString();

        }
        //death mode endless.....
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            // Only the police role recomputes here; for any other role the score keeps its last
            // value.
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                levelScore_HUNTMODE = (int)((distanceTravelled / 10.0f) + (numOfSuspectsEliminated * 5000) + (overtookVehicles * 500));
            }

            scoreText.text = levelScore_HUNTMODE.ToString();
        }
        else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            // Two-way roads earn distance points 1.5 times faster. Example: distance 10000 gives
            // 1500 points two-way or 1000 one-way, plus 500 per overtake.
            float distanceFac = (MainMenuNew.currentWayMode == MainMenuNew.WAY.TWO_WAY) ? 1.5f : 1.0f;

            levelScore_HUNTMODE = (int)((distanceTravelled / 10.0f * distanceFac) + (overtookVehicles * 500));
            scoreText.text = levelScore_HUNTMODE.ToString();
        }

        if (isGameEnded)
        {
            coinsText.text = string.Empty;
        }
        ///Scores for Achievements
        if (counter > 50)
        {
            StartCoroutine(GeneralManager.instance.UpdateAchievements());
            counter = 0;

        }
        counter++;


        //Changing Chase Score
        if (chaseObject.activeSelf)
        {
            if (!MultiplayerManager.instance.IsGPGSReadyToUse())
            {
                if (scoreToBeChased > levelScore_HUNTMODE)
                {
                    chaseUserScore.text = (scoreToBeChased - levelScore_HUNTMODE).ToString();
                }
                else
                {
                    chaseObject.SetActive(false);
                }
            }
            else if (MultiplayerManager.instance.IsGPGSReadyToUse())
            {
                if (scoreToBeChased > levelScore_HUNTMODE)
                {
                    chaseUserScore.text = (scoreToBeChased - levelScore_HUNTMODE).ToString();
                }
                else
                {
                    UpdateChaseObject();
                }
            }

        }
    }

    bool updating_ACHIEVEMENT_MASTER_OVERTAKER_50_ID;
    bool updating_ACHIEVEMENT_OVERTAKER_10_ID;
    bool updating_ACHIEVEMENT_REVIVER_ID;
    /// <summary>
    /// Number of cars overtaken, reset in OnEnable; each adds 500 to the score.
    /// </summary>
    int overtookVehicles;
    /// <summary>
    /// Layer indices and the combined bit mask built in Awake, passed to every weapon shot.
    /// </summary>
    int opponentLayer, collidableObjectsLayer, finalMaskLayer_OpponentAndCollidableObjects;
    /// <summary>
    /// Frame counter for the achievement update interval in Update.
    /// </summary>
    int counter;



    /// <summary>
    /// Spawn loop: after a 2 second delay it spawns one car per pass whenever the power booster is
    /// on, or nitrous is on with no brakes, countdown, pause or game end. Hunt, death and
    /// multiplayer modes check again every frame; other modes wait a random 0.5 to 1.1 seconds
    /// between passes. The loop ends once this object is inactive.
    /// </summary>
    IEnumerator StartGeneratingTrafficCar()
    {
        yield return new WaitForSeconds(2.0f);
        while (gameObject.activeSelf)
        {
            if (playerCarScript.isPowerBoosterOn || (isNitrousOn && !UIControl.isBrakesOn && !UIControl.isCountdownGoingOn && !UIControl.isGamePaused && !isGameEnded))
            {
                generateTrafficCars();

            }

            float rand = 5.0f;

            if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
                MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER ||
                MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE ||
                MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
                MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE ||
                MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
            {
                yield return null;
            }
            else
            {
                rand = UnityEngine.Random.Range(0.5f, 1.1f);
                yield return new WaitForSeconds(rand);
            }


        }
    }


    /// <summary>
    /// Level instance made in Awake from the Resources prefab for the current level.
    /// </summary>
    GameObject myLevel;

    /// <summary>
    /// Activates one random inactive car from the pool and places it; if every car is already
    /// active the call does nothing. Modes outside the hunt, death and multiplayer list place it
    /// 2000 units ahead of the player; those modes chain cars 400 units apart instead.
    /// </summary>
    void generateTrafficCars()
    {

        GameObject trafficObj = null;
        List<int> validIndices = new List<int>();

        for (int i = 0; i < trafficCars.Length; i++)
        {
            if (!trafficCars[i].activeSelf)
            {
                validIndices.Add(i);
            }
        }
        if (validIndices.Count == 0)
        {
            return;
        }
        // Picks among free cars only, so an active car is never moved mid-road.
        int ind = validIndices[UnityEngine.Random.Range(0, validIndices.Count)];

        trafficObj = trafficCars[ind];

        trafficObj.SetActive(true);


        trafficCarGeneratorIndex++;
        if (trafficCarGeneratorIndex >= trafficCars.Length)
        {
            trafficCarGeneratorIndex = 0;
        }

        if (MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE &&
                MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.MULTIPLAYER &&
                MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE &&
                MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE &&
                MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE &&
                MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            //if two way we have more lanes( more spawn options)
            if (MainMenuNew.currentWayMode == MainMenuNew.WAY.ONE_WAY)
            {
                // One way: x is a whole number from -28 to 27, since integer Random.Range excludes
                // its maximum, all in the forward direction.
                trafficObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-28, 28), 0.0f, playerObj.transform.localPosition.z + 2000.0f);
                trafficObj.GetComponent<trafficCar>().isThisReversed = false;
            }
            else
            {
                // Two way: a draw from 1 to 99 below 50 (49 of 99 values) puts the car on the
                // left, x -27 to -6, driving forward; otherwise on the right, x 6 to 27, marked
                // reversed.
                int rand = UnityEngine.Random.Range(1, 100);
                if (rand < 50)
                {
                    trafficObj.transform.localPosition = new Vector3(-UnityEngine.Random.Range(6, 28), 0.0f, playerObj.transform.localPosition.z + 2000.0f);
                    trafficObj.GetComponent<trafficCar>().isThisReversed = false;
                }
                else
                {
                    trafficObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(6, 28), 0.0f, playerObj.transform.localPosition.z + 2000.0f);
                    trafficObj.GetComponent<trafficCar>().isThisReversed = true;
                }
            }
        }
        else
        {
            // With no car spawned yet, the first is put 2000 beyond its own current z rather than
            // relative to the player.
            if (lastGeneratedTrafficObj == null)//happens only at start of game....
            {
                trafficObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-28, 28),
                                                trafficObj.transform.localPosition.y,
                                                trafficObj.transform.localPosition.z + 2000.0f);
            }
            else
            {
                // Each later car goes 400 beyond the previous spawn, whatever the player's
                // position. Example: previous car at z 5000 gives the new one z 5400.
                trafficObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-28, 28),
                                     trafficObj.transform.localPosition.y,
                                     lastGeneratedTrafficObj.transform.localPosition.z + 400.0f);

            }
            // Remembered so the next spawn in these modes can chain 400 units on from it.
            lastGeneratedTrafficObj = trafficObj;
        }
    }



    /// <summary>
    /// Called on a repeat timer from OnEnable; skipped during countdown or pause. It instantiates a
    /// random pickup prefab at x -10 to 9, height 5, and 1510 to 1590 units ahead of the player in
    /// steps of 10.
    /// </summary>
    void generatePowerups()
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused)
            return;

        GameObject newPowerObj = Instantiate(powerPickups[UnityEngine.Random.Range(0, powerPickups.Length)]);
        newPowerObj.transform.position = new Vector3(UnityEngine.Random.Range(-10, 10),
                                         5.0f, //y-axis........
                                         playerObj.transform.position.z + 1500 + UnityEngine.Random.Range(1, 10) * 10);
    }
    int trafficCarGeneratorIndex;
    /// <summary>
    /// Endless loop: waits a whole 15 to 39 seconds, then, if no countdown, pause or game end,
    /// drops missionObjects[1] at x -10 to 9, height 5, 1510 to 1590 units ahead. A spawn missed
    /// while paused is not retried; the next wait just starts.
    /// </summary>
    IEnumerator GenerateMissionObject_Cones()
    {
        while (true)
        {

            int rand = UnityEngine.Random.Range(15, 40);

            yield return new WaitForSeconds(rand);

            if (!UIControl.isCountdownGoingOn && !UIControl.isGamePaused && !isGameEnded)
            {

                GameObject mObject = Instantiate(missionObjects[1]);
                mObject.transform.position = new Vector3(UnityEngine.Random.Range(-10, 10),
                5.0f, //y-axis........
                playerObj.transform.position.z + 1500 + UnityEngine.Random.Range(1, 10) * 10);
            }
        }


    }


    /// <summary>
    /// Same loop as the cones with missionObjects[2].
    /// </summary>
    IEnumerator GenerateMissionObject_Drums()
    {
        while (true)
        {

            int rand = UnityEngine.Random.Range(15, 40);

            yield return new WaitForSeconds(rand);

            if (!UIControl.isCountdownGoingOn && !UIControl.isGamePaused && !isGameEnded)
            {

                GameObject mObject = Instantiate(missionObjects[2]);
                mObject.transform.position = new Vector3(UnityEngine.Random.Range(-10, 10),
                5.0f, //y-axis........
                playerObj.transform.position.z + 1500 + UnityEngine.Random.Range(1, 10) * 10);
            }
        }


    }


    /// <summary>
    /// Same loop as the cones with missionObjects[3].
    /// </summary>
    IEnumerator GenerateMissionObject_Haybundles()
    {
        while (true)
        {

            int rand = UnityEngine.Random.Range(15, 40);

            yield return new WaitForSeconds(rand);

            if (!UIControl.isCountdownGoingOn && !UIControl.isGamePaused && !isGameEnded)
            {

                GameObject mObject = Instantiate(missionObjects[3]);
                mObject.transform.position = new Vector3(UnityEngine.Random.Range(-10, 10),
                5.0f, //y-axis........
                playerObj.transform.position.z + 1500 + UnityEngine.Random.Range(1, 10) * 10);
            }
        }


    }

    /// <summary>
    /// Runs after the revive countdown: the car blinks and the saved ReviveCount goes up by one in
    /// every mode. Escape, endless dash, endless death and double attack then clear the end,
    /// nitrous, brake and arrow flags, show the in-game menu and call the mode's own ReviveGame.
    /// Other modes get only the blink and the count.
    /// </summary>
    public void ReviveGameAfterCountDown()
    {
        //reset all the possible bools and invoke the player controller's functionality based on mode.............
        playerCarScript.BlinkPlayerCarAfterRevive();
        PlayerPrefs.SetInt("ReviveCount", PlayerPrefs.GetInt("ReviveCount", 0) + 1);

        // Escape revives through the playerCarControl component on the spawned car.
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            isGameEnded = false;
            UIControl.isBrakesOn = false;
            isNitrousOn = false;
            Debug.LogError("isNitrousOnfalse 2");
            ingameMenu.SetActive(true);
            playerObj.GetComponent<playerCarControl>().ReviveGame();
            isLeftArrowButtonPressed = false;
            isRightArrowButtonPressed = false;


        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE)
        {
            isGameEnded = false;
            isNitrousOn = false;
            UIControl.isBrakesOn = false;
            ingameMenu.SetActive(true);

            // Dash revive picks the script by role: the stored police script, or the TaxiAsPlayer
            // component looked up on the car.
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                policeAsPlayerScript.ReviveGame();
            }
            else
            {
                playerObj.GetComponent<TaxiAsPlayer>().ReviveGame();
            }
            isLeftArrowButtonPressed = false;
            isRightArrowButtonPressed = false;
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE)
        {
            isGameEnded = false;
            isNitrousOn = false;
            UIControl.isBrakesOn = false;
            ingameMenu.SetActive(true);
            // Death-mode revives run only for the police role; any other role clears the flags but
            // revives no car.
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                policeAsPlayerDeathMode_EndlessScript.ReviveGame();
            }
            isLeftArrowButtonPressed = false;
            isRightArrowButtonPressed = false;
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            isGameEnded = false;
            isNitrousOn = false;
            UIControl.isBrakesOn = false;
            ingameMenu.SetActive(true);
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                policeAsPlayerDeathMode_DoubleAttackScript.ReviveGame();
            }
            isLeftArrowButtonPressed = false;
            isRightArrowButtonPressed = false;
        }
    }

    /// <summary>
    /// Button handler. Escape and the three endless revive modes start the countdown, and the hunt
    /// ones hide the revive menu first. After the tutorial is done each revive raises the next cost
    /// by the remote increment. Example: a cost of 100 with an increment of 50 makes the next one
    /// 150. Convert.ToInt32 gives 0 for a null string and throws for text that is not a whole
    /// number.
    /// </summary>
    public void ReviveGame()
    {
        //show the countdown first, the revive itself happens in ReviveGameAfterCountDown.............
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.ESCAPE_MODE)
        {
            StartCoroutine(uiControl.ShowCountdownForRevive());
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE ||
            MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            reviveMenu_Hunt.SetActive(false);
            StartCoroutine(uiControl.ShowCountdownForRevive());
        }

        if (GeneralManager.instance.IsEntireTutorialDone() == true)
        {
            GeneralManager.instance.reviveAmount += Convert.ToInt32(FirebaseRemoteConfigManager.instance.GetRemoteConfigStringVal("Revive_Cost_Increment"));
        }
        SoundController.Static.PlayClickSound();

    }
    /// <summary>
    /// Escape-mode coin loop: waits a whole 5 to 7 seconds, then drops a random coin group at x -14
    /// to 5, height 2, 1500 units ahead, only while nitrous is on and brakes, countdown, pause and
    /// game end are all off.
    /// </summary>
    IEnumerator GenerateCoins()
    {

        while (true)
        {
            int rand = UnityEngine.Random.Range(5, 8);

            yield return new WaitForSeconds(rand);

            if (isNitrousOn && !isGameEnded && !UIControl.isBrakesOn && !UIControl.isCountdownGoingOn && !UIControl.isGamePaused)
            {
                GameObject generatedCoins = Instantiate(coinsParent[UnityEngine.Random.Range(0, coinsParent.Length)]);
                generatedCoins.transform.position = new Vector3(UnityEngine.Random.Range(-14, 6), 2.0f, playerObj.transform.position.z + 1500);
            }



        }
    }

    /// <summary>
    /// Most recent car from the chained modes; null until the first spawn there.
    /// </summary>
    GameObject lastGeneratedTrafficObj;
    /// <summary>
    /// Tries to place four roadside rocks, two left at 780 and 1230 units ahead and two right at
    /// 820 and 1320, each only if the randomly picked rock is inactive, so a call can place fewer
    /// than four. Skipped during countdown or pause.
    /// </summary>
    void generateSideRocks()
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused)
            return;
        //if previous objects are away behind, we can generate new ones.........
        float yDown = 0.0f;
        GameObject obj_myGenerate = sideRocks[UnityEngine.Random.Range(0, sideRocks.Length - 1)];

        if (obj_myGenerate.activeSelf == false)
        {
            //left..................
            obj_myGenerate.SetActive(true);
            obj_myGenerate.transform.position = new Vector3(UnityEngine.Random.Range(-80, -60), yDown, playerObj.transform.position.z + 780.0f);
            // Rotate turns relative to the rock's current rotation, adding a random multiple of 10
            // degrees from 0 to 350.
            obj_myGenerate.transform.Rotate(0.0f, UnityEngine.Random.Range(0, 36) * 10, 0.0f);
        }
        obj_myGenerate = sideRocks[UnityEngine.Random.Range(0, sideRocks.Length - 1)];

        if (obj_myGenerate.activeSelf == false)
        {
            //left..................
            obj_myGenerate.SetActive(true);
            obj_myGenerate.transform.position = new Vector3(UnityEngine.Random.Range(-90, -60), yDown, playerObj.transform.position.z + 1230.0f);
            obj_myGenerate.transform.Rotate(0.0f, UnityEngine.Random.Range(0, 36) * 10, 0.0f);
        }
        obj_myGenerate = sideRocks[UnityEngine.Random.Range(0, sideRocks.Length - 1)];

        if (obj_myGenerate.activeSelf == false)
        {
            //right..................
            obj_myGenerate.SetActive(true);
            obj_myGenerate.transform.position = new Vector3(UnityEngine.Random.Range(60, 80), yDown, playerObj.transform.position.z + 820.0f);
            obj_myGenerate.transform.Rotate(0.0f, UnityEngine.Random.Range(0, 36) * 10, 0.0f);
        }
        obj_myGenerate = sideRocks[UnityEngine.Random.Range(0, sideRocks.Length - 1)];

        if (obj_myGenerate.activeSelf == false)
        {
            //right..................
            obj_myGenerate.SetActive(true);
            obj_myGenerate.transform.position = new Vector3(UnityEngine.Random.Range(60, 90), yDown, playerObj.transform.position.z + 1320.0f);
            obj_myGenerate.transform.Rotate(0.0f, UnityEngine.Random.Range(0, 36) * 10, 0.0f);
        }
    }

}
