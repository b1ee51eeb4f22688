// Stand-in for iTween: a component that moves, rotates or scales its object to (or by) a target over time; shake and punch end where they started.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuad, easeOutExpo, easeInOutExpo, easeInOutBack }

    string kind;
    bool byAmount, isLocal, begun, done;
    Vector3 amount, from, to;
    float time = 1f, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    string loopType = "none";

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", false, Vector(args, "position"), args); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", true, Vector(args, "amount"), args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "rotate", false, rotation, Hash("time", time)); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", true, Vector(args, "amount") * 360f, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", false, Vector(args, "scale"), args); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, "shake", true, amount, Hash("time", time)); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, "punchscale", true, amount, Hash("time", time)); }

    static Vector3 Vector(Hashtable args, string key)
    {
        Vector3 v = args[key] is Vector3 given ? given : Vector3.zero;
        if (args["x"] != null) v.x = Convert.ToSingle(args["x"]);
        if (args["y"] != null) v.y = Convert.ToSingle(args["y"]);
        if (args["z"] != null) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    // A new tween of a kind replaces the one of that kind already running on the object.
    static void Launch(GameObject target, string kind, bool byAmount, Vector3 amount, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind && !old.done) old.Finish(false);
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.byAmount = byAmount;
        t.amount = amount;
        if (args["time"] != null) t.time = Convert.ToSingle(args["time"]);
        if (args["delay"] != null) t.delay = Convert.ToSingle(args["delay"]);
        if (args["islocal"] != null) t.isLocal = Convert.ToBoolean(args["islocal"]);
        if (kind == "rotate" && byAmount) t.isLocal = true;
        if (args["easetype"] is EaseType e) t.ease = e;
        else if (args["easetype"] is string s && Enum.TryParse(s, out EaseType named)) t.ease = named;
        if (args["looptype"] != null) t.loopType = args["looptype"].ToString().ToLowerInvariant();
    }

    Vector3 Current
    {
        get
        {
            switch (kind)
            {
                case "rotate": return isLocal ? transform.localEulerAngles : transform.eulerAngles;
                case "scale": case "punchscale": return transform.localScale;
                default: return isLocal ? transform.localPosition : transform.position;
            }
        }
        set
        {
            switch (kind)
            {
                case "rotate": if (isLocal) transform.localEulerAngles = value; else transform.eulerAngles = value; break;
                case "scale": case "punchscale": transform.localScale = value; break;
                default: if (isLocal) transform.localPosition = value; else transform.position = value; break;
            }
        }
    }

    void Begin()
    {
        begun = true;
        from = Current;
        to = byAmount ? from + amount : amount;
        if (kind == "rotate" && !byAmount)
            to = from + new Vector3(Shortest(from.x, amount.x), Shortest(from.y, amount.y), Shortest(from.z, amount.z));
    }

    static float Shortest(float a, float b) { float d = ((b - a) % 360f + 540f) % 360f - 180f; return d; }

    void Update()
    {
        if (done) return;
        if (!begun)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(t);
        if (t < 1f) return;
        if (loopType == "loop") { elapsed = 0f; Current = from; }
        else if (loopType == "pingpong") { elapsed = 0f; Vector3 f = from; from = to; to = f; }
        else Finish(true);
    }

    void Apply(float t)
    {
        if (kind == "shake")
        {
            // The shake here flips sign each frame and fades linearly, where iTween shakes by
            // random offsets within the amount.
            float fade = 1f - t, sign = Time.frameCount % 2 == 0 ? 1f : -1f;
            Current = t < 1f ? from + new Vector3(amount.x * sign, amount.y * -sign, amount.z * sign) * fade : from;
        }
        else if (kind == "punchscale") Current = from + amount * ((float)Math.Sin(t * Math.PI * 4.0) * (1f - t));
        else Current = from + (to - from) * Ease(t);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
            case EaseType.easeInOutBack:
                const float c = 1.70158f * 1.525f;
                return t < 0.5f ? (4f * t * t * ((c + 1f) * 2f * t - c)) / 2f : ((2f * t - 2f) * (2f * t - 2f) * ((c + 1f) * (2f * t - 2f) + c) + 2f) / 2f;
            default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
        }
    }

    // Ends the tween: at its target when it ran out, or where it is when replaced (a shake or punch goes back to its start).
    void Finish(bool reachedEnd)
    {
        done = true;
        if (begun && (kind == "shake" || kind == "punchscale")) Current = from;
        else if (begun && reachedEnd) Current = to;
        Destroy(this);
    }
}
