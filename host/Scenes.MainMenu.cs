// The MainMenu scene: MainMenuNew, its panels and the menu's managers.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the MainMenu scene: a Canvas holding MainMenuNew, its panels made through MenuPanel,
    /// then the menu managers. MultiplayerMenu runs last, after every panel exists. Only the main
    /// menu panel starts active.
    /// </summary>
    static void MainMenu()
    {
        var menu = Node("MainMenu", Node("Canvas", null).transform).AddComponent<MainMenuNew>();
        // The node is linked to the menu's field of that name and also given an Image.
        Link(menu, "myGameToPromote", Node("myGameToPromote", menu.transform)).AddComponent<Image>();

        // This is the only panel created active.
        var mainPanel = MenuPanel<MainMenuPanel>(menu, "mainMenuPanel", true, "bg");
        Link(menu, "mainMenuPanelNotificationText", Node("mainMenuPanelNotificationText", mainPanel.transform, false).AddComponent<Text>());
        var levels = MenuPanel<LevelSelectionPanelScript>(menu, "levelSelectionPanel", false, "bg", "clickableUnit", "balanceCoinsGO");
        // clickableUnit is read back from the panel script's field that MenuPanel just filled by
        // name, so that field must exist on LevelSelectionPanelScript.
        levels.clickableUnit.AddComponent<GG_ClickableUnit>();
        Link(menu, "levelSelectionPanelNotificationText", Node("levelSelectionPanelNotificationText", levels.transform, false).AddComponent<Text>());
        // All three level buttons sit under the level selection panel, but the desert and snow
        // ones are linked to the buy popup's fields.
        Link(menu, "highwayLevelButton", LevelButton("HighwayLevelButton", levels.transform));
        MenuPanel<LoadingPanel>(menu, "loadingPanel", false);
        var coins = MenuPanel<FreeCoinsPanelScript>(menu, "freeCoinsPanel", false, "bg", "videoAdButton", "shareButton", "inviteButton");
        coins.gameObject.AddComponent<Image>();
        var buy = MenuPanel<BuyLevelPopupPanel>(menu, "buyLevelPopup", false, "bg");
        buy.gameObject.AddComponent<Image>();
        Link(buy, "dessertLevelButton", LevelButton("DessertLevelButton", levels.transform));
        Link(buy, "snowLevelButton", LevelButton("SnowLevelButton", levels.transform));
        var daily = MenuPanel<DailyBonusManager>(menu, "dailyBonusPanel", false, "bg");
        Link(daily, "mainMenuPanel", mainPanel.gameObject);
        Link(daily, "boosterVideoText", Node("boosterVideoText", Link(daily, "videoAdBooster", Node("videoAdBooster", daily.transform, false)).transform).AddComponent<Text>());
        MenuPanel<ExitPopupPanelScript>(menu, "exitPopupPanel", false, "bg");
        var dash = MenuPanel<DashModeSubSelectionPanel>(menu, "dashModeSubSelectionPanel", false, "bg");
        var players = MenuPanel<PlayerSelectionPanel>(menu, "selectPlayerPanel", false, "bg");
        // The bet panel has no background; its five named parts are the sliding ones.
        var bet = MenuPanel<BetSelectionChallengeMode>(menu, "betSelectionPanelForChallengeMode", false, "betObj1", "betObj2", "betObj3", "balanceCoinsGO", "videoButtonGO");
        Link(bet, "modeSelectionScreen", dash.gameObject);
        Link(bet, "playerSelectionPanel", players.gameObject);
        Link(bet, "getCashPanel", coins.gameObject);
        Link(MenuPanel<SettingsManager>(menu, "settingsPanel", false, "bg"), "mainMenuPanel", mainPanel.gameObject);
        var rate = MenuPanel<RateUsPanel>(menu, "rateUsPanel", false, "bg");
        rate.gameObject.AddComponent<Image>();
        Link(rate, "mainMenuPanel", mainPanel.gameObject);
        Node("RateUsBox", rate.transform).AddComponent<RateUsBox>();

        // The screens that buttons open directly, with no MainMenuNew method: suggestions, loot boxes, career, and the cross-promotion ad.
        var suggestions = MenuPanel<SuggestionsPanel>(menu, "SuggestionsPanel", false, "bg");
        suggestions.gameObject.AddComponent<Image>();
        Link(suggestions, "mainMenuPanel", mainPanel.gameObject);
        var boxes = MenuPanel<LootBoxesPanel>(menu, "LootBoxesPanel", false, "bg", "balanceCoinsGO");
        Link(boxes, "mainMenuPanel", mainPanel.gameObject);
        // Five loot boxes, named LootBox1 to LootBox5, get the ids 0 to 4 cast to LOOT_BOX_ID.
        for (int i = 0; i < 5; i++)
            Link(Node("LootBox" + (i + 1), boxes.transform).AddComponent<LootBox>(), "lootBoxId", (LootBoxManager.LOOT_BOX_ID)i);
        Node("CareerModePanel", menu.transform, false).AddComponent<CareerModePanelDetails>();
        var adView = Node("AdViewPanel", menu.transform);
        // The ad image is disabled while its object stays active.
        Link(menu, "myCustonAdViewImage", adView.AddComponent<Image>()).enabled = false;
        adView.AddComponent<MyAdViewPanel>();
        Node("AdScreen", adView.transform, false);

        var managers = Node("MenuManagers", null);
        foreach (System.Type type in new[] { typeof(StoreManager), typeof(MainMenuBGMusic), typeof(LootBoxManager), typeof(MissionManager) })
            Node(type.Name, managers.transform).AddComponent(type);
        var sound = Node("SoundController", managers.transform);
        // Unlike Ingame, both AudioSources sit on the SoundController's own object.
        Link(sound.AddComponent<SoundController>(), "audioSources", new[] { sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>() });
        var effects = Node("EpicVictoryEffectsManager", managers.transform);
        // This object carries both a Camera and the effects manager.
        effects.AddComponent<Camera>();
        effects.AddComponent<EpicVictoryEffectsManager>();
        MultiplayerMenu(menu);
    }

    // A panel carrying its script, linked to the menu's field of that name where it has one; the named parts slide with TweensUI.
    static T MenuPanel<T>(MainMenuNew menu, string name, bool active, params string[] sliding) where T : Component
    {
        // GetField without binding flags finds only public fields. A name with no such field on
        // MainMenuNew, such as "SuggestionsPanel", leaves the panel unlinked to the menu.
        var panel = Node(name, menu.transform, active).AddComponent<T>();
        if (typeof(MainMenuNew).GetField(name) != null) Link(menu, name, panel.gameObject);
        foreach (string part in sliding)
        {
            // Each sliding part is an active child carrying an Image and TweensUI, linked to the
            // panel script's field of the same name, such as "bg".
            var go = Node(part, panel.transform);
            go.AddComponent<Image>();
            go.AddComponent<TweensUI>();
            Link(panel, part, go);
        }
        return panel;
    }

    // A locked level's button: its image and the lock shown over it.
    static GameObject LevelButton(string name, Transform parent)
    {
        var button = Node(name, parent);
        button.AddComponent<Image>();
        // The Lock child is active and linked to no field.
        Node("Lock", button.transform);
        return button;
    }
}
