// Test helper: a fresh game started as the host starts it, with an empty PlayerPrefs store.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static void Start()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("CHASE_PREFS_FILE", Path.GetTempFileName());
        PlayerPrefs.Reload();
        Scenes.Start();
    }

    // Runs frames until the condition holds; fails after the given game seconds.
    public static void RunUntil(Func<bool> condition, float seconds, string what)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i * Time.FrameStep < seconds, "timed out waiting for " + what);
            Engine.Step();
        }
    }

    public static void ToMainMenu()
    {
        Start();
        RunUntil(() => Application.loadedLevelName == "MainMenu", 15f, "the main menu");
    }
}
