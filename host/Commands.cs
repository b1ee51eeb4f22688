// The player's commands: button presses, panels, hold buttons, waiting, keys, tilt and what is on screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Splits the line on spaces and returns "" for a blank line. The command runs inside
    /// Engine.Run, and its string comes back through the captured variable. Any exception logged in
    /// Engine.Exceptions while it ran is appended on its own line. For example, "wait 2" gives
    /// "waited 2 s; scene …" plus any new exceptions.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // Remembers how many exceptions were already logged, so that Skip(errors) below reports
        // only those raised by this command. For example, 3 before and 5 after appends the last
        // two.
        int errors = Engine.Exceptions.Count;
        string result;
        try { string r = null; Engine.Run(() => r = Run(words)); result = r; }
        catch (Exception e) { result = "failed: " + (e is TargetInvocationException t ? t.InnerException : e).Message; }
        foreach (Exception e in Engine.Exceptions.Skip(errors)) result += "\n  exception: " + e.GetType().Name + ": " + e.Message;
        return result;
    }

    /// <summary>
    /// The first word picks a built-in command, and anything else is treated as a Type.Method
    /// press. A missing argument word throws an index error, which Execute reports as "failed: …".
    /// </summary>
    static string Run(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                // Invariant culture makes "0.5" parse the same whatever the machine's locale.
                float seconds = float.Parse(w[1], CultureInfo.InvariantCulture);
                Scenes.Run(seconds);
                return "waited " + seconds + " s; scene " + Application.loadedLevelName;
            case "show": return Show();
            case "open": case "close":
                // Matches the exact object name, and if several objects share it, only the first
                // one found is switched.
                GameObject target = Engine.AllObjects().FirstOrDefault(g => g.name == w[1]);
                if (target == null) return "no object named " + w[1];
                target.SetActive(w[0] == "open");
                return (w[0] == "open" ? "opened " : "closed ") + w[1];
            case "down": case "up":
                MonoBehaviour button = Live(w[1]);
                if (button == null) return "no active " + w[1];
                string handler = w[0] == "down" ? "OnPointerDown" : "OnPointerUp";
                MethodInfo m = button.GetType().GetMethod(handler);
                if (m == null) return w[1] + " has no " + handler;
                // A parameterless handler is called with no arguments; otherwise it gets one
                // PointerEventData built with no event system.
                m.Invoke(button, m.GetParameters().Length == 0 ? null : new object[] { new PointerEventData(null) });
                return w[0] + " " + w[1];
            case "key":
                if (w[1] != "escape") return "no such key " + w[1];
                // Escape is held for exactly one Engine.Step and then released, so scripts see one
                // press rather than a held key.
                Input.SetKey(KeyCode.Escape, true);
                Engine.Step();
                Input.SetKey(KeyCode.Escape, false);
                return "pressed escape";
            case "tilt":
                // Only the sideways (x) tilt is set; y and z stay 0.
                Input.acceleration = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0f, 0f);
                return "tilt " + w[1];
            case "quit":
                Application.Quit();
                return "bye";
        }
        return Press(w);
    }

    /// <summary>
    /// FindObjectsOfType returns scripts on active objects only; the first one whose short type
    /// name matches is used.
    /// </summary>
    static MonoBehaviour Live(string type)
    {
        return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == type);
    }

    // Type.Method [args]: a button press on the live instance; Object.Method [args]: on the active object of that name.
    static string Press(string[] w)
    {
        // Without a dot the word is not a Type.Method press, so it is rejected here.
        int dot = w[0].IndexOf('.');
        if (dot < 0) return "unknown command " + w[0];
        string type = w[0].Substring(0, dot), method = w[0].Substring(dot + 1);
        // The live script of that type wins. Otherwise the search uses an active object with that
        // name, taking its first script that has any method of that name.
        MonoBehaviour target = Live(type) ?? Engine.AllObjects().Where(g => g.name == type && g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().GetMethods().Any(x => x.Name == method));
        if (target == null) return "no active " + type;
        // The overload is chosen by argument count alone. For example, "GamePlayController.Foo 3"
        // picks the Foo that takes one parameter.
        MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == w.Length - 1);
        if (m == null) return "no method " + type + "." + method + " taking " + (w.Length - 1) + " arguments";
        // Each argument word is converted to its parameter's type in order; a word that cannot be
        // converted throws, and Execute reports it.
        object[] args = m.GetParameters().Select((p, i) => Convert(w[i + 1], p.ParameterType)).ToArray();
        object result = m.Invoke(target, args);
        return "pressed " + type + "." + method + (result != null ? " -> " + result : "");
    }

    /// <summary>
    /// Enum values parse by name, ignoring case. Other types go through ChangeType with invariant
    /// culture, so "true" becomes a bool and "2.5" a float.
    /// </summary>
    static object Convert(string word, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, word, true);
        return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    // Each active panel (an object carrying a game script, or named as a panel or popup; a car with where it is), and each active text.
    public static string Show()
    {
        var s = new StringBuilder("scene " + Application.loadedLevelName);
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            // Only scripts from the assemblies of Scenes or GeneralManager are named, which leaves
            // out Unity's own components such as Text or Image.
            string scripts = string.Join(", ", g.GetComponents<MonoBehaviour>().Where(b => b.GetType().Assembly == typeof(Scenes).Assembly || b.GetType().Assembly == typeof(GeneralManager).Assembly).Select(b => b.GetType().Name));
            string n = g.name.ToLowerInvariant();
            // The name is checked in lower case, so "RevivePanel" matches "panel".
            if (scripts.Length > 0 || n.Contains("panel") || n.Contains("popup") || n.Contains("screen"))
                s.Append("\n[").Append(Path(g.transform)).Append(']').Append(scripts.Length > 0 ? " " + scripts : "")
                    .Append(g.GetComponent<Rigidbody>() != null ? string.Format(CultureInfo.InvariantCulture, " at x {0:0.#} z {1:0.#}", g.transform.position.x, g.transform.position.z) : "");
            // Texts are listed apart from panels, and only when the component is enabled and the
            // text is non-empty.
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                s.Append("\n  ").Append(Path(g.transform)).Append(": \"").Append(text.text).Append('"');
        }
        return s.ToString();
    }

    /// <summary>
    /// Builds the full hierarchy path recursively from the root down, for example
    /// "Canvas/_UIContainer/IngameMenu/Speed".
    /// </summary>
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
