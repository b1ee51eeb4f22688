// Sound (job 21) and analytics (job 22).
using System;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Sound and analytics tests; each begins from an engine reset, by Open for the sound test and by
/// Game.Start for the analytics test.
/// </summary>
public class SoundAnalyticsTests
{
    // A scene opened as Game.Start opens one, without the host's composition: the test builds the sound objects.
    static void Open(string scene)
    {
        Engine.Reset();
        // The prefs file points at a new empty temp file before PlayerPrefs.Reload, so each opened
        // scene reads fresh settings rather than those of a previous scene or test.
        Environment.SetEnvironmentVariable("CHASE_PREFS_FILE", Path.GetTempFileName());
        PlayerPrefs.Reload();
        SceneManager.BuildScenes = Scenes.Names;
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    static SoundController Sound()
    {
        SoundController s = null;
        Engine.Compose(() =>
        {
            s = new GameObject("SoundController").AddComponent<SoundController>();
            // The test reads index 0 for volume, mute and one-shots, and index 1 only for its mute
            // state.
            s.audioSources = new[] { Scenes.Node("sfx1", s.transform).AddComponent<AudioSource>(), Scenes.Node("sfx2", s.transform).AddComponent<AudioSource>() };
        });
        Engine.Step();
        return s;
    }

    [Fact]
    public void SoundAndMusicFollowTheSettingsAndTheChaseMode()
    {
        Open("MainMenu");
        // MUSIC_ON is set before the music object is composed, and the music is playing once
        // composition is done.
        PlayerPrefs.SetInt("MUSIC_ON", 1);
        MainMenuBGMusic music = null;
        Engine.Compose(() => music = new GameObject("MainMenuBGMusic").AddComponent<MainMenuBGMusic>());
        SoundController menu = Sound();
        Assert.True(music.bgMusic.isPlaying);
        // SOUND_ON is unset in the fresh prefs here.
        Assert.True(menu.audioSources[0].mute && menu.boostAudioControl.mute);
        PlayerPrefs.SetInt("MUSIC_ON", 0);
        // The music stops once UpdateMusic runs after the setting changes.
        music.UpdateMusic();
        Assert.False(music.bgMusic.isPlaying);

        Open("Ingame");
        PlayerPrefs.SetInt("SOUND_ON", 1);
        PlayerPrefs.SetInt("MUSIC_ON", 1);
        // The sub mode is set before the controller is built, and the police-chase background is
        // then active.
        MainMenuNew.currentSubGameMode = MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE;
        SoundController sound = Sound();
        Assert.Same(sound, SoundController.Static);
        Assert.True(sound.BgSoundsObjPoliceChase.activeSelf);
        Assert.False(sound.BgSoundsObj.activeSelf || sound.audioSources[1].mute || sound.voiceOvers.mute);
        Assert.Equal(0.15f, sound.audioSources[0].volume);
        sound.PlayClickSound(); sound.playCoinHit(); sound.PlayCarCrashSound(); sound.PlayPowerPickUp();
        // Each of the four calls adds its clip to audioSources[0], in call order.
        Assert.Equal(new[] { sound.clickSound, sound.coinHitSound, sound.CarCrashSound, sound.pickUpSound }, sound.audioSources[0].oneShots);
        // After 8.1 seconds exactly one voice-over has played, and it is one of the five.
        Scenes.Run(8.1f);
        Assert.Contains(sound.voiceOvers.oneShots.Single(), new[] { sound.VO1, sound.VO2, sound.VO3, sound.VO4, sound.VO5 });
        Assert.True(sound.policeSirenAS.isPlaying);

        MainMenuNew.currentSubGameMode = MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE;
        // With the sub mode now challenge, UpdateVolumes swaps the police-chase background for the
        // plain one.
        sound.UpdateVolumes(0.125f);
        Assert.True(sound.BgSoundsObj.activeSelf && !sound.BgSoundsObjPoliceChase.activeSelf);
        PlayerPrefs.SetInt("SOUND_ON", 0);
        PlayerPrefs.SetInt("MUSIC_ON", 0);
        sound.UpdateVolumes(0f);
        Assert.True(sound.audioSources[0].mute && sound.voiceOvers.mute && sound.policeSirenAS.mute && !sound.BgSoundsObj.activeSelf);
        // The sub mode is a static field, so it is put back to NONE for later tests.
        MainMenuNew.currentSubGameMode = MainMenuNew.SubGameMode.NONE;
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnalyticsReachFirebaseAndGameAnalyticsOnceFirebaseIsReady()
    {
        // These recording lists are static and survive between tests, so they are emptied first.
        FirebaseAnalytics.events.Clear();
        FirebaseAnalytics.screens.Clear();
        GameAnalytics.designEvents.Clear();
        GameAnalytics.resourceEvents.Clear();
        Game.Start();
        GoogleAnalyticsV4 ga = GoogleAnalyticsV4.instance;
        ga.LogScreen("BeforeFirebase");
        Game.RunUntil(() => Application.loadedLevelName == "MainMenu", 15f, "the main menu");
        Assert.Equal(new[] { "FirstLaunch_GameOpen", "TestBedEvent" }, FirebaseAnalytics.events.Take(2).Select(e => e.name));
        // The test-bed event carries one parameter, the saved TestBedNumber as a long, between 1
        // and 10.
        Assert.Equal((long)PlayerPrefs.GetInt("TestBedNumber"), FirebaseAnalytics.events[1].parameters.Single().value);
        Assert.InRange(PlayerPrefs.GetInt("TestBedNumber"), 1, 10);
        Assert.Contains("FirstLaunch_GameOpen", GameAnalytics.designEvents);
        Assert.Contains("GamePlayedCounter:Game0000", GameAnalytics.designEvents);

        ga.LogScreen("LevelSelectionScreen");
        ga.LogResourceEvent(GAResourceFlowType.Sink, "UnlockLevel", "Snow", "Coins", 10000);
        Assert.DoesNotContain("BeforeFirebase", FirebaseAnalytics.screens);
        Assert.Equal("LevelSelectionScreen", FirebaseAnalytics.screens.Last());
        // The recorded tuple reorders the call's arguments: flow, currency, amount as float, item
        // type, item id, so Sink, "UnlockLevel", "Snow", "Coins", 10000 becomes (Sink, "Coins",
        // 10000f, "UnlockLevel", "Snow").
        Assert.Equal((GAResourceFlowType.Sink, "Coins", 10000f, "UnlockLevel", "Snow"), GameAnalytics.resourceEvents.Single());
        Assert.Empty(Engine.Exceptions);
    }
}
