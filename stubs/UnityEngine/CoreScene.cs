// Stand-in for UnityEngine's SceneManager, Application and Resources: scene switches at the end of the frame, the player's settings, text assets from src/Resources.
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The project's build settings: scene names by build index.
        public static string[] BuildScenes = new string[0];
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static Scene? pending;
        static AsyncOperation pendingOp;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { Request(Find(sceneName), null); }
        public static void LoadScene(int sceneBuildIndex) { Request(Find(sceneBuildIndex), null); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { var op = new AsyncOperation(); Request(Find(sceneName), op); return op; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { var op = new AsyncOperation(); Request(Find(sceneBuildIndex), op); return op; }

        static Scene Find(string sceneName)
        {
            int index = Array.IndexOf(BuildScenes, sceneName);
            if (index < 0) throw new ArgumentException("Scene '" + sceneName + "' is not in the build settings");
            return new Scene { name = sceneName, buildIndex = index };
        }
        static Scene Find(int index) { return new Scene { name = BuildScenes[index], buildIndex = index }; }
        static void Request(Scene scene, AsyncOperation op)
        {
            pending = scene;
            pendingOp = op;
            // Progress jumps straight to 0.9 here and stays there until the switch at the end of
            // the frame, unlike Unity, where it climbs toward 0.9 while the scene loads in the
            // background.
            if (op != null) op.progress = 0.9f;
        }

        internal static void EndOfFrame()
        {
            if (pending == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
            Scene scene = pending.Value;
            AsyncOperation op = pendingOp;
            pending = null;
            pendingOp = null;
            Engine.UnloadScene();
            active = scene;
            Time.LevelLoaded();
            Engine.Compose(() => sceneLoaded?.Invoke(scene, LoadSceneMode.Single));
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }
        internal static void Reset() { active = new Scene { name = "", buildIndex = -1 }; pending = null; pendingOp = null; sceneLoaded = null; }
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static bool QuitRequested { get; internal set; }
        /// <summary>
        /// The platform is fixed in this stub, unlike Unity, which reports the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static NetworkReachability internetReachability
        {
            get { return Engine.Setting("OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }
        public static string identifier { get { return "com.chase.policetaxi"; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// This stub returns the process's working directory, unlike Unity, which returns a
        /// per-application data folder.
        /// </summary>
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        // As on a phone, the game goes to the background (paused on the next frame) and the player comes back a frame later.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            Engine.RunNextFrame(() => { Engine.ApplicationPause(true); Engine.RunNextFrame(() => Engine.ApplicationPause(false)); });
        }
        public static void Quit() { QuitRequested = true; Console.WriteLine("Application.Quit"); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Root, path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            if (type == typeof(GameObject) || type == typeof(Object)) return Engine.Prefab(Path.GetFileName(path));
            // Any other type gets a new empty instance named after the path, even when no such
            // file exists, unlike Unity, which returns null when nothing is found at the path.
            var art = (Object)Activator.CreateInstance(type);
            art.name = Path.GetFileName(path);
            return art;
        }
    }
}
