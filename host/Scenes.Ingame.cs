// The Ingame scene: GamePlayController, UIControl, their panels and the prefabs they instantiate.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the Ingame scene in code. It creates the managers, the camera, the road and the
    /// canvas first, then GamePlayController and UIControl wired to each other. After that come the
    /// HUD, the panels, the world objects and the car prefabs. DeathMode reads gpc.ingameMenu and
    /// gpc.tutorialManager, so those must be assigned before the DeathMode call at the end.
    /// </summary>
    static void Ingame()
    {
        var managers = Node("IngameManagers", null);
        foreach (System.Type type in new[] { typeof(SoundController), typeof(MissionManager), typeof(StoreManager), typeof(Forge3D.F3DFXController), typeof(Forge3D.F3DAudioController) })
            Node(type.Name, managers.transform).AddComponent(type);
        // SoundController gets exactly two AudioSources, each on its own child of the managers
        // object.
        managers.GetComponentInChildren<SoundController>().audioSources = new[] { Add<AudioSource>("Effects1", managers.transform), Add<AudioSource>("Effects2", managers.transform) };
        var cam = Node("Main Camera", null);
        cam.tag = "MainCamera";
        var camScript = cam.AddComponent<carCamera>();
        camScript.thisTransform = cam.transform;
        Node("Child", null);
        // The road that LevelMovement moves back past the player, carrying the traffic (the level prefab itself is blank).
        var road = Node("Road", null);
        road.AddComponent<Rigidbody>().useGravity = false;
        road.AddComponent<LevelMovement>();

        var canvas = Node("Canvas", null);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        canvas.AddComponent<InGameUICanvasScript>();
        var gpc = Add<GamePlayController>("GameController", null);
        var ui = Add<UIControl>("_UIContainer", canvas.transform);
        // The Camera component is added to the same object that carries carCamera, and that object
        // is tagged MainCamera.
        gpc.main3DCamera = cam.AddComponent<Camera>();
        cam.AddComponent<EpicVictoryEffectsManager>();
        // One UI camera is shared: GamePlayController and UIControl both hold it.
        gpc.mainUICamera = ui.UICamera = Add<Camera>("UICamera", null);
        gpc.uiControl = ui;
        ui.gamePlayController = gpc;
        gpc.canvasUIRectTransform = (RectTransform)canvas.transform;
        gpc.camScript = camScript;
        Transform u = ui.transform;

        // The HUD: speed, score, kills, the chase badge, the opponent's gap and the hold buttons.
        var hud = Add<IngamePanel>("IngameMenu", u);
        Transform h = hud.transform;
        // Both controllers point to the same HUD object.
        gpc.ingameMenu = ui.ingameMenu = hud.gameObject;
        gpc.speedText = Label("Speed", h);
        // CoinsAndScore starts inactive, so the score and coin labels under it stay hidden until
        // it is turned on.
        hud.coinsAndScoreGO = Node("CoinsAndScore", h, false);
        gpc.scoreText = Label("Score", hud.coinsAndScoreGO.transform);
        gpc.coinsText = Label("Coins", hud.coinsAndScoreGO.transform);
        hud.suspectEliminatedGO = Node("SuspectsEliminated", h, false);
        gpc.enemiesEliminatedText = Label("EnemiesEliminated", hud.suspectEliminatedGO.transform);
        gpc.chaseObject = Node("ChaseObject", h);
        gpc.chaseUserName = Label("ChaseUserName", gpc.chaseObject.transform);
        gpc.chaseUserScore = Label("ChaseUserScore", gpc.chaseObject.transform);
        // The gap arrow and its text start inactive.
        gpc.opponentBackArrow = Add<Image>("OpponentBackArrow", h, false);
        gpc.opponentBackArrowText = Label("Gap", gpc.opponentBackArrow.transform);
        // The hold buttons are Images carrying listener scripts. LeftArrowButton gets no script
        // here.
        Add<Image>("BrakeButton", h).gameObject.AddComponent<BrakePointerListener>();
        Add<Image>("NitroButton", h).gameObject.AddComponent<NitrousPointerListener>();
        Add<Image>("RightArrowButton", h).gameObject.AddComponent<RightArrowInput>();
        Add<Image>("LeftArrowButton", h);
        hud.GG_Button = Add<Image>("GG_Button", h).gameObject.AddComponent<GG_ClickableUnit>().gameObject;
        // Fading texts start inactive, as Fading creates them.
        gpc.taxiEliminateBonus = Fading("TaxiEliminateBonus", u);
        gpc.policeEliminateBonus = Fading("PoliceEliminateBonus", u);
        gpc.taxiHealthReducedTextList = new List<Text> { Fading("TaxiHealthReduced1", u), Fading("TaxiHealthReduced2", u) };
        var collisionTexts = Add<TaxiPoliceCollisionTextsParent>("TaxiPoliceCollisionTextsParent", u);
        // The three collision texts are assigned to no field. They exist only as children of the
        // parent's transform.
        for (int i = 0; i < 3; i++) Fading("CollisionText" + i, collisionTexts.transform);
        Add<ChaseModeRodView>("ChaseModeRodView", u);
        gpc.challengeModeResult = Node("ChallengeModeResult", u, false);
        gpc.challengeModeResultText = Label("Result", gpc.challengeModeResult.transform);
        gpc.challengeModeRewardText = Label("Reward", gpc.challengeModeResult.transform);
        // The countdown objects all start inactive.
        ui.CountDown_3 = Add<CountDownAnim>("CountDown_3", u, false).gameObject;
        ui.CountDown_2 = Add<CountDownAnim>("CountDown_2", u, false).gameObject;
        ui.CountDown_1 = Add<CountDownAnim>("CountDown_1", u, false).gameObject;
        ui.CountDown_GO = Add<CountDownAnim>("CountDown_GO", u, false).gameObject;
        var adView = Add<Image>("AdViewPanel", u);
        // The ad view's Image is disabled while its object stays active.
        adView.enabled = false;
        Node("MyAdView", adView.transform, false);
        ui.myAdImage = adView;
        // One BlackPanel is shared by UIControl, GamePlayController (as bgForAd), and later the
        // game-over and rate-us panels.
        ui.blackObj = gpc.bgForAd = Node("BlackPanel", u, false);

        // The panels: revive, pause, settings, game over, rate us, free coins, and the suspect panels.
        var coins = Add<FreeCoinsPanelScript>("FreeCoinsPanel", u, false);
        coins.gameObject.AddComponent<Image>();
        coins.bg = Slide("Bg", coins.transform);
        coins.videoAdButton = Slide("VideoAdButton", coins.transform);
        coins.shareButton = Slide("ShareButton", coins.transform);
        coins.inviteButton = Slide("InviteButton", coins.transform);
        coins.TotalCoinsText = Label("TotalCoins", coins.bg.transform);
        coins.notificationText = Label("Notification", coins.bg.transform);
        // The free-coins panel serves as the insufficient-coins screen for both controllers, and
        // later as the revive panel's store screen.
        gpc.insufficientCoinsScreen = ui.insuffiecientCoinsScreen = coins.gameObject;

        var over = Add<GameOverScreenPanel>("GameOverPanel", u, false);
        over.gameController = gpc;
        over.genericGameOver = Slide("GenericGameOver", over.transform);
        Transform g = over.genericGameOver.transform;
        over.levelScore = Label("LevelScore", g);
        over.suspectsEliminatedText = Label("SuspectsEliminated", g);
        over.calculationText = Label("Calculation", g);
        over.earnedCoinsText = Label("EarnedCoins", g);
        over.videoAdBooster = Node("VideoAdBooster", g, false);
        over.videoAdBoosterText = Label("BoosterText", over.videoAdBooster.transform);
        over.gameOverForDashModeChallenge = Node("GameOverForDashModeChallenge", over.transform, false);
        over.challengeTitleText = Label("ChallengeTitle", over.gameOverForDashModeChallenge.transform);
        over.challengeRewardAmountText = Label("ChallengeReward", over.gameOverForDashModeChallenge.transform);
        over.notificationText = Label("Notification", over.transform);
        over.blackPanel = ui.blackObj;
        gpc.gameEndMenu = ui.gameOverMenu = over.gameObject;
        var rate = Add<RateUsPanel>("RateUsPanel", u, false);
        rate.gameObject.AddComponent<Image>();
        rate.isThisInGame = true;
        rate.bg = Slide("Bg", rate.transform);
        rate.blackPanel = ui.blackObj;
        // The rate-us panel is reached from the game-over panel.
        over.rateUsMenu = rate.gameObject;

        // The revive panel links to the game-over panel, the HUD and the coins panel, so it has to
        // be built after all three.
        var revive = Add<RevivePanel>("RevivePanel", u, false);
        revive.bg = Slide("Bg", revive.transform);
        revive.bgIfTutorialNotDone = Slide("BgIfTutorialNotDone", revive.transform);
        revive.reviveAmt = Label("ReviveAmount", revive.bg.transform);
        revive.availableCoins = Label("AvailableCoins", revive.bg.transform);
        revive.notificationText = Label("Notification", revive.transform);
        revive.gameEndMenu = over.gameObject;
        revive.ingameMenu = hud.gameObject;
        revive.storeScreen = coins.gameObject;
        gpc.reviveMenu_Hunt = ui.revivePanel = revive.gameObject;

        var pause = Add<PausePanelScript>("PausePanel", u, false);
        pause.gameObject.AddComponent<Image>();
        pause.bg = Slide("Bg", pause.transform);
        pause.watchButton = Slide("WatchButton", pause.transform);
        pause.clickableUnit = Slide("ClickableUnit", pause.transform).AddComponent<GG_ClickableUnit>().gameObject;
        pause.notificationText = Label("Notification", pause.transform);
        gpc.pauseMenuPanel = ui.pauseMenu = pause.gameObject;
        var settings = Add<SettingsManager>("SettingsPanel", u, false);
        settings.isThisInGame = true;
        settings.bg = Slide("Bg", settings.transform);
        settings.acclerationButtonText = Label("Acceleration", settings.bg.transform);
        settings.steeringButtonText = Label("Steering", settings.bg.transform);
        settings.pauseMenuPanel = pause.gameObject;
        // Pause and settings point at each other, each used to get back to the other.
        pause.settingsPanel = settings.gameObject;

        var intro = Add<SuspectIntroPanel>("SuspectIntroPanel", u, false);
        intro.ingameMenu = hud.gameObject;
        var suspect = Add<SuspectEliminatedPanel>("SuspectEliminatedPanel", u, false);
        suspect.bg = Slide("Bg", suspect.transform);
        gpc.suspectNeutralizedPanel = suspect.gameObject;
        var police = Add<PoliceEliminatedPanel>("PoliceEliminatedPanel", u, false);
        police.bg = Slide("Bg", police.transform);
        gpc.policeNeutralizedPanel = police.gameObject;
        var tutorial = Add<TutorialManager>("TutorialManager", u);
        gpc.tutorialManager = tutorial;

        // The world: the traffic pool on the road, the helicopter, the burning taxis.
        var traffic = new GameObject[6];
        // Six traffic cars, inactive, are made children of the road so that they move with it.
        // They get the AmmoCollidable layer and a 4×3×9 box.
        for (int i = 0; i < traffic.Length; i++)
        {
            traffic[i] = Node("TrafficCar" + i, road.transform, false);
            traffic[i].tag = "TrafficCar_Sedan";
            traffic[i].layer = LayerMask.NameToLayer("AmmoCollidable");
            traffic[i].AddComponent<BoxCollider>().size = new Vector3(4f, 3f, 9f);
            var car = traffic[i].AddComponent<trafficCar>();
            // Four wheel children are created, all named "Wheel".
            car.wheelObjs = new[] { Node("Wheel", traffic[i].transform).transform, Node("Wheel", traffic[i].transform).transform, Node("Wheel", traffic[i].transform).transform, Node("Wheel", traffic[i].transform).transform };
            var brake = Add<TrafficCarBrakeCollider>("BrakeCollider", traffic[i].transform);
            brake.car = car;
            // The brake trigger is centred 10 ahead and is 10 long, so it covers local z from 5 to
            // 15 in front of the car.
            Trigger(brake.gameObject, new Vector3(0f, 0f, 10f));
        }
        gpc.trafficCars = traffic;
        // The mission objects that GamePlayController spawns (it reads indices 1 to 3).
        gpc.missionObjects = new[] { null, RoadObject("Cone"), RoadObject("WoodenDrum"), RoadObject("HayBundle") };
        gpc.helicoptor = Add<Helicoptor>("Helicoptor", null).gameObject;
        // The five burning taxis start inactive at the root.
        gpc.burningTaxi1 = Add<BurningTaxi>("BurningTaxi1", null, false).gameObject;
        gpc.burningTaxi2 = Add<BurningTaxi>("BurningTaxi2", null, false).gameObject;
        gpc.burningTaxi3 = Add<BurningTaxi>("BurningTaxi3", null, false).gameObject;
        gpc.burningTaxi4 = Add<BurningTaxi>("BurningTaxi4", null, false).gameObject;
        gpc.burningTaxi5 = Add<BurningTaxi>("BurningTaxi5", null, false).gameObject;

        // The dash-mode prefabs: the police and taxi players and opponents.
        var policePlayer = Car("PoliceAsPlayer", "Player", Vector3.zero);
        var pp = policePlayer.AddComponent<PoliceAsPlayer>();
        pp.turnSpeed = 20f;
        pp.carSpeed = 7.5f;
        pp.limits = new[] { -28f, 28f };
        pp.isThisPoliceCar = true;
        policePlayer.AddComponent<PlayerCarGeneral>().isThisPoliceAsPlayer = true;
        gpc.policeAsPlayer = policePlayer;
        var taxiPlayer = Car("TaxiAsPlayer", "Player", Vector3.zero);
        var tp = taxiPlayer.AddComponent<TaxiAsPlayer>();
        tp.turnSpeed = 20f;
        tp.carSpeed = 6f;
        tp.limits = new[] { -28f, 28f };
        taxiPlayer.AddComponent<PlayerCarGeneral>().isThisTaxiAsPlayer = true;
        gpc.taxiAsPlayer = taxiPlayer;
        // The taxi opponent starts 150 ahead on z and the police opponent 150 behind. Both are
        // untagged.
        var taxiOpponent = Car("TaxiAsOpponent", "Untagged", new Vector3(0f, 0f, 150f));
        var to = taxiOpponent.AddComponent<TaxiAsOpponent>();
        to.rigidBody = taxiOpponent.GetComponent<Rigidbody>();
        to.limits = new[] { -28f, 28f };
        to.colliders = Node("Colliders", taxiOpponent.transform);
        // The front trigger is centred 12 ahead, so it spans local z from 7 to 17 under Colliders.
        Trigger(Add<ColliderForBrake>("FrontCollider", to.colliders.transform).gameObject, new Vector3(0f, 0f, 12f));
        gpc.taxiAsOpponent = taxiOpponent;
        var policeOpponent = Car("PoliceAsOpponent", "Untagged", new Vector3(0f, 0f, -150f));
        var po = policeOpponent.AddComponent<PoliceAsOpponent>();
        po.rigidBody = policeOpponent.GetComponent<Rigidbody>();
        po.limits = new[] { -28f, 28f };
        po.colliders = Node("Colliders", policeOpponent.transform);
        Trigger(Add<TrackChangeCollider_PoliceAsOpponent>("FrontCollider", po.colliders.transform).gameObject, new Vector3(0f, 0f, 12f));
        gpc.policeAsOpponent = policeOpponent;

        // The UIControl transform is passed as DeathMode's hud, whose root (the Canvas) later
        // receives a Canvas component.
        DeathMode(gpc, u);
        Multiplayer(gpc);
    }

    /// <summary>
    /// Creates a named child under parent (or at the root when parent is null), active unless told
    /// otherwise, and returns the component added to it.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    // A text that shows for a moment when the game turns it on.
    static Text Fading(string name, Transform parent)
    {
        // Fading texts start inactive and carry DisableInSomeTime.
        Text t = Add<Text>(name, parent, false);
        t.gameObject.AddComponent<DisableInSomeTime>();
        return t;
    }

    // A panel part that slides in and out.
    static GameObject Slide(string name, Transform parent)
    {
        // Each sliding part is an active Image with TweensUI.
        GameObject g = Add<Image>(name, parent).gameObject;
        g.AddComponent<TweensUI>();
        return g;
    }

    /// <summary>
    /// Every trigger box is 4×3×10; only its centre changes. For example, a centre of (0,0,10)
    /// covers z from 5 to 15.
    /// </summary>
    static void Trigger(GameObject g, Vector3 center)
    {
        var box = g.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = center;
        box.size = new Vector3(4f, 3f, 10f);
    }

    // A mission object prefab: spawned 5 above the road (its box reaches down to the cars), it keeps pace with the road.
    static GameObject RoadObject(string name)
    {
        GameObject g = Engine.Prefab(name);
        g.AddComponent<MissionObject>();
        g.AddComponent<ImpactMovement>();
        g.AddComponent<Rigidbody>().useGravity = false;
        // Centred 5 below with a height of 3, the box spans local y from −6.5 to −3.5.
        Trigger(g, new Vector3(0f, -5f, 0f));
        return g;
    }

    static GameObject Car(string name, string tag, Vector3 position)
    {
        // Gravity is off and the 4×3×9 box matches the one on the traffic and death-mode cars.
        GameObject car = Engine.Prefab(name);
        car.tag = tag;
        car.transform.localPosition = position;
        car.AddComponent<Rigidbody>().useGravity = false;
        car.AddComponent<BoxCollider>().size = new Vector3(4f, 3f, 9f);
        return car;
    }
}
