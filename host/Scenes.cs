// The scenes' plainest form: what Unity's scene files would hold, composed in code when a scene loads.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    public static readonly string[] Names = { "Splash", "MainMenu", "Ingame" };

    // What Unity does at start: the build settings, then the first scene.
    public static void Start()
    {
        SceneManager.BuildScenes = Names;
        SceneManager.sceneLoaded += Compose;
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    public static void Run(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / Time.FrameStep); i > 0 && !Application.QuitRequested; i--) Engine.Step();
    }

    static void Compose(Scene scene, LoadSceneMode mode)
    {
        switch (scene.name)
        {
            case "Splash": Splash(); break;
            case "MainMenu": MainMenu(); break;
            case "Ingame": Ingame(); break;
        }
    }

    static void Splash()
    {
        var managers = new GameObject("Managers");
        foreach (Type type in new[] { typeof(GeneralManager), typeof(LevelManager), typeof(AdMob), typeof(FirebaseRemoteConfigManager),
            typeof(GoogleAnalyticsV4), typeof(WeaponManager), typeof(OpponentWeaponManager), typeof(DataManager), typeof(MyCustomAdManager), typeof(OneSignalManager),
            typeof(MultiplayerManager), typeof(FirebaseInviteManager) })
            Node(type.Name, managers.transform).AddComponent(type);
        Node("SplashCanvas", null).AddComponent<SpalshScreen>();
    }

    public static GameObject Node(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    // Sets a field of the owner by name, as the scene file links one object to another.
    public static T Link<T>(object owner, string field, T value)
    {
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
        return value;
    }
}
