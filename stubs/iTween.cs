// Stand-in for the iTween tweening plug-in: the static calls the scripts make (MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo, FadeTo, ShakePosition, ShakeRotation, PunchPosition, Hash); each call adds an iTween component that tweens for real over frames (linear easing) and sends "oncomplete" at the end.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Configure copies the hashtable when the component is added; Update waits out the delay; Begin
/// reads the start values and removes an older running tween of the same type and method; Apply
/// moves, turns, scales, fades, shakes or punches the object each frame; and Complete sets the end
/// value, sends the oncomplete message and destroys the component.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic
    }

    public enum LoopType { none, loop, pingPong }

    /// <summary>What is tweened: "move", "rotate", "scale", "color", "shake" or "punch".</summary>
    public string type;
    /// <summary>How: "to", "by", "position" or "rotation".</summary>
    public string method;
    /// <summary>Seconds the tween lasts once its delay has passed (1 unless "time" or "speed" says otherwise).</summary>
    public float time = 1f;
    public float delay;
    public LoopType loopType = LoopType.none;
    /// <summary>
    /// easeType is parsed but Apply never reads it, so every tween runs linearly. Real iTween
    /// applies the chosen curve and uses easeOutExpo when none is given.
    /// </summary>
    public EaseType easeType = EaseType.linear;
    public bool isRunning;

    private Hashtable args;
    private bool isLocal;
    private bool done;
    private bool reverse;
    private float clock;
    private Vector3 from, to, amount;
    private float fromAlpha, toAlpha;
    /// <summary>
    /// The fixed seed makes shakes repeat the same offsets on every run, whereas real iTween draws
    /// them from Unity's Random.
    /// </summary>
    private static readonly System.Random shakeRandom = new System.Random(1);

    // ---- the static API the scripts call ----

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "color", "to"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shake", "rotation"); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "punch", "position"); }

    private static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        if (target == null)
            return;
        iTween tween = target.AddComponent<iTween>();
        tween.Configure(type, method, args);
    }

    // ---- the component ----

    private void Configure(string tweenType, string tweenMethod, Hashtable given)
    {
        type = tweenType;
        method = tweenMethod;
        // Keys are read without regard to case: the scripts write both "looptype" and "loopType".
        args = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (given != null)
            foreach (DictionaryEntry entry in given)
                if (entry.Key is string)
                    args[entry.Key] = entry.Value;

        if (args.Contains("time")) time = GetFloat("time", 1f);
        delay = GetFloat("delay", 0f);
        isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"], CultureInfo.InvariantCulture);
        loopType = ParseEnum("looptype", LoopType.none);
        easeType = ParseEnum("easetype", EaseType.linear);
    }

    private void Update()
    {
        if (done || args == null)
            return;
        clock += Time.deltaTime;
        if (clock < delay)
            return;
        if (!isRunning)
            Begin();

        float elapsed = clock - delay;
        if (elapsed < time)
        {
            Apply(elapsed / time);
            return;
        }
        if (loopType == LoopType.none || time <= 0f)
        {
            Complete();
            return;
        }
        while (elapsed >= time)
        {
            elapsed -= time;
            if (loopType == LoopType.pingPong)
                reverse = !reverse;
        }
        clock = delay + elapsed;
        Apply(elapsed / time);
    }

    /// <summary>Reads the start values when the delay has passed, as iTween does, and ends any
    /// older running tween of the same type and method on this object.</summary>
    private void Begin()
    {
        isRunning = true;
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other != this && other.isRunning && !other.done && other.type == type && other.method == method)
            {
                other.done = true;
                Destroy(other);
            }
        }

        Transform t = transform;
        switch (type)
        {
            case "move":
                if (method == "to")
                {
                    from = isLocal ? t.localPosition : t.position;
                    to = GetVector("position", from, 'p');
                }
                else
                {
                    from = t.position;
                    Vector3 by = GetVector("amount", new Vector3(0f, 0f, 0f), ' ');
                    // iTween moves by the amount along the object's own axes.
                    to = Add(from, t.rotation * by);
                }
                break;
            case "rotate":
                if (method == "to")
                {
                    from = isLocal ? t.localEulerAngles : t.eulerAngles;
                    Vector3 goal = GetVector("rotation", from, 'r');
                    to = new Vector3(from.x + DeltaAngle(from.x, goal.x), from.y + DeltaAngle(from.y, goal.y), from.z + DeltaAngle(from.z, goal.z));
                }
                else
                {
                    from = t.localEulerAngles;
                    Vector3 turns = GetVector("amount", new Vector3(0f, 0f, 0f), ' ');
                    to = Add(from, Scale(turns, 360f));
                }
                break;
            case "scale":
                from = t.localScale;
                to = GetVector("scale", from, 's');
                break;
            case "color":
                fromAlpha = GetAlpha();
                toAlpha = args.Contains("alpha") ? GetFloat("alpha", fromAlpha) : GetFloat("amount", fromAlpha);
                break;
            case "shake":
                from = method == "position" ? (isLocal ? t.localPosition : t.position) : t.localEulerAngles;
                amount = GetVector("amount", new Vector3(0f, 0f, 0f), ' ');
                break;
            case "punch":
                from = t.position;
                amount = GetVector("amount", new Vector3(0f, 0f, 0f), ' ');
                break;
        }

        if (args.Contains("speed") && (type == "move" || type == "rotate" || type == "scale"))
        {
            float speed = GetFloat("speed", 0f);
            if (speed > 0f)
                time = Distance(from, to) / speed;
        }
    }

    private void Apply(float progress)
    {
        float p = reverse ? 1f - progress : progress;
        Transform t = transform;
        switch (type)
        {
            case "move":
                Vector3 position = Lerp(from, to, p);
                if (method == "to" && isLocal) t.localPosition = position; else t.position = position;
                break;
            case "rotate":
                Vector3 angles = Lerp(from, to, p);
                if (method == "to" && !isLocal) t.eulerAngles = angles; else t.localEulerAngles = angles;
                break;
            case "scale":
                t.localScale = Lerp(from, to, p);
                break;
            case "color":
                SetAlpha(fromAlpha + (toAlpha - fromAlpha) * p);
                break;
            case "shake":
                Vector3 shaken = from;
                if (p < 1f)
                {
                    float left = 1f - p;
                    shaken = new Vector3(
                        from.x + amount.x * left * RandomSign(),
                        from.y + amount.y * left * RandomSign(),
                        from.z + amount.z * left * RandomSign());
                }
                if (method == "rotation") t.localEulerAngles = shaken;
                else if (isLocal) t.localPosition = shaken;
                else t.position = shaken;
                break;
            case "punch":
                // A decaying swing toward the amount and back, at rest at the start and at the end.
                float swing = p >= 1f ? 0f : (float)Math.Sin(p * Math.PI * 3.0) * (1f - p);
                t.position = Add(from, Scale(amount, swing));
                break;
        }
    }

    /// <summary>
    /// Only the oncomplete callback is sent. Real iTween also calls onstart and onupdate handlers,
    /// which this stub never sends.
    /// </summary>
    private void Complete()
    {
        done = true;
        Apply(1f);
        if (args.Contains("oncomplete") && args["oncomplete"] is string message && message.Length > 0)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject;
            if (receiver == null)
                receiver = gameObject;
            if (args.Contains("oncompleteparams"))
                receiver.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
            else
                receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    // ---- values ----

    private float GetAlpha()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null)
            return sprite.color.a;
        Renderer r = GetComponent<Renderer>();
        if (r != null && r.material != null)
            return r.material.color.a;
        return 1f;
    }

    /// <summary>
    /// Only this object's own renderer is faded. Real iTween FadeTo also fades child objects unless
    /// includechildren is false.
    /// </summary>
    private void SetAlpha(float alpha)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            Color c = sprite.color;
            c.a = alpha;
            sprite.color = c;
            return;
        }
        Renderer r = GetComponent<Renderer>();
        if (r != null && r.material != null)
        {
            Color c = r.material.color;
            c.a = alpha;
            r.material.color = c;
        }
    }

    private float GetFloat(string key, float fallback)
    {
        if (!args.Contains(key) || args[key] == null)
            return fallback;
        return Convert.ToSingle(args[key], CultureInfo.InvariantCulture);
    }

    /// <summary>The Vector3 under key (a Transform gives its position, rotation or scale, by
    /// kind), else the fallback with "x", "y" and "z" put in.</summary>
    private Vector3 GetVector(string key, Vector3 fallback, char kind)
    {
        object value = args.Contains(key) ? args[key] : null;
        if (value is Vector3 v)
            return v;
        if (value is Transform tr)
            return kind == 'r' ? tr.eulerAngles : kind == 's' ? tr.localScale : tr.position;
        return new Vector3(GetFloat("x", fallback.x), GetFloat("y", fallback.y), GetFloat("z", fallback.z));
    }

    private T ParseEnum<T>(string key, T fallback) where T : struct
    {
        object value = args.Contains(key) ? args[key] : null;
        if (value is T e)
            return e;
        if (value is string s && Enum.TryParse(s, true, out T parsed))
            return parsed;
        return fallback;
    }

    private static float RandomSign()
    {
        return (float)(shakeRandom.NextDouble() * 2.0 - 1.0);
    }

    private static float DeltaAngle(float current, float target)
    {
        float d = (target - current) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    private static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    private static Vector3 Scale(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
    private static Vector3 Lerp(Vector3 a, Vector3 b, float p)
    {
        return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
    }
    private static float Distance(Vector3 a, Vector3 b)
    {
        float dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z;
        return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }
}
