// Stand-in for the LeanTween plug-in: tweens run on the game clock (one tick per Engine frame), apply their
// value to the transform / renderer / UI colour, and call onStart, onUpdate and onComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
    easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo,
    easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack,
    easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

public class LTDescr
{
    static int lastId;
    public int id { get; } = ++lastId;
    internal GameObject owner;
    internal bool hasOwner, started, done;
    internal float time, delay, passed;
    internal int direction = 1, loopCount;
    internal LeanTweenType ease = LeanTweenType.linear, loopType = LeanTweenType.once;
    internal float[] from, to;
    internal Func<float[]> read;
    internal Action<float[]> write;
    Action onStart, onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam;
    Action<float> onUpdateFloat;
    Action<Color> onUpdateColor;
    Action<Vector3> onUpdateVector3;
    Action<Vector2> onUpdateVector2;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam) { onCompleteObject = onComplete; this.onCompleteParam = onCompleteParam; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Vector3> onUpdate, object onUpdateParam = null) { onUpdateVector3 = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Vector2> onUpdate, object onUpdateParam = null) { onUpdateVector2 = onUpdate; return this; }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setEaseInQuad() => setEase(LeanTweenType.easeInQuad);
    public LTDescr setEaseInCubic() => setEase(LeanTweenType.easeInCubic);
    public LTDescr setEaseOutCubic() => setEase(LeanTweenType.easeOutCubic);
    public LTDescr setEaseInOutCubic() => setEase(LeanTweenType.easeInOutCubic);
    public LTDescr setEaseInQuart() => setEase(LeanTweenType.easeInQuart);
    public LTDescr setEaseInOutQuart() => setEase(LeanTweenType.easeInOutQuart);
    public LTDescr setEaseInQuint() => setEase(LeanTweenType.easeInQuint);
    public LTDescr setEaseOutSine() => setEase(LeanTweenType.easeOutSine);
    public LTDescr setEaseInOutSine() => setEase(LeanTweenType.easeInOutSine);
    public LTDescr setEaseInExpo() => setEase(LeanTweenType.easeInExpo);
    public LTDescr setEaseOutExpo() => setEase(LeanTweenType.easeOutExpo);
    public LTDescr setEaseInCirc() => setEase(LeanTweenType.easeInCirc);
    public LTDescr setEaseOutCirc() => setEase(LeanTweenType.easeOutCirc);
    public LTDescr setEaseOutBack() => setEase(LeanTweenType.easeOutBack);
    public LTDescr setEaseOutBounce() => setEase(LeanTweenType.easeOutBounce);
    public LTDescr setEaseInOutBounce() => setEase(LeanTweenType.easeInOutBounce);

    // LeanTween's rules: a loop count of -1 loops forever; ping-pong counts each direction as one loop.
    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; if (loopCount == 0) loopCount = -1; return this; }
    public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; if (loopCount == 0) loopCount = -1; return this; }
    public LTDescr setLoopCount(int loopCount) { loopType = LeanTweenType.clamp; this.loopCount = loopCount; return this; }
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        if (loopType == LeanTweenType.once && (repeat > 1 || repeat < 0)) loopType = LeanTweenType.clamp;
        return this;
    }

    internal void Start()
    {
        if (from == null) from = read();
        if (!started) { started = true; onStart?.Invoke(); }
    }

    internal void Apply(float ratio)
    {
        var k = LeanTween.Ease(ease, ratio);
        var v = new float[from.Length];
        for (var i = 0; i < v.Length; i++) v[i] = from[i] + (to[i] - from[i]) * k;
        write(v);
        onUpdateFloat?.Invoke(v[0]);
        onUpdateColor?.Invoke(new Color(v[0], v.Length > 1 ? v[1] : 0, v.Length > 2 ? v[2] : 0, v.Length > 3 ? v[3] : 1));
        onUpdateVector3?.Invoke(new Vector3(v[0], v.Length > 1 ? v[1] : 0, v.Length > 2 ? v[2] : 0));
        onUpdateVector2?.Invoke(new Vector2(v[0], v.Length > 1 ? v[1] : 0));
    }

    /// <summary>Advances by dt; true when the tween has finished.</summary>
    internal bool Tick(float dt)
    {
        if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
        Start();
        passed += dt;
        var ratio = time <= 0 ? 1 : Math.Min(1, (passed + 1e-4f) / time);
        Apply(direction > 0 ? ratio : 1 - ratio);
        if (ratio < 1) return false;
        if (loopType == LeanTweenType.once || loopCount == 1 || loopCount == 0) { Complete(); return true; }
        if (loopCount > 1) loopCount--;
        if (loopType == LeanTweenType.pingPong) direction = -direction;
        passed = 0;
        return false;
    }

    void Complete()
    {
        onComplete?.Invoke();
        onCompleteObject?.Invoke(onCompleteParam);
    }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.PerFrame.Add(Tick);
        Engine.OnReset += () => tweens.Clear();
    }

    static void Tick()
    {
        foreach (var t in tweens.ToList())
        {
            if (t.done) continue;
            if (t.hasOwner && t.owner == null) { t.done = true; continue; }
            // Unlike LeanTween, whose update lets an exception thrown from a callback escape, this
            // stub ends only the failing tween, records the error and goes on with the other
            // tweens.
            try { if (t.Tick(Time.deltaTime)) t.done = true; }
            catch (Exception ex) { t.done = true; Engine.Errors.Add(ex.ToString()); Debug.LogException(ex); }
        }
        tweens.RemoveAll(t => t.done);
    }

    /// <summary>
    /// Ignored here, so there is no pool and no limit on tweens, whereas LeanTween's init sizes its
    /// fixed tween pool to this count.
    /// </summary>
    public static void init(int maxSimultaneousTweens) { }
    public static void cancel(int uniqueId) { foreach (var t in tweens.Where(t => t.id == uniqueId)) t.done = true; }

    static LTDescr Push(GameObject owner, float time, float[] to, Func<float[]> read, Action<float[]> write)
    {
        var t = new LTDescr { owner = owner, hasOwner = !(owner is null), time = time, to = to, read = read, write = write };
        tweens.Add(t);
        // As LeanTween does, a tween of no duration takes its end value at once; its callbacks come on the next frame.
        if (time <= 0) { t.from = read(); t.write(to); }
        return t;
    }

    static float[] V(Vector3 v) => new[] { v.x, v.y, v.z };
    static Vector3 V(float[] v) => new Vector3(v[0], v[1], v[2]);
    static float[] C(Color c) => new[] { c.r, c.g, c.b, c.a };
    static Color C(float[] v) => new Color(v[0], v[1], v[2], v[3]);

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, V(to), () => V(gameObject.transform.position), v => gameObject.transform.position = V(v));
    public static LTDescr move(GameObject gameObject, Vector2 to, float time) =>
        Push(gameObject, time, new[] { to.x, to.y }, () => new[] { gameObject.transform.position.x, gameObject.transform.position.y },
            v => gameObject.transform.position = new Vector3(v[0], v[1], gameObject.transform.position.z));
    public static LTDescr moveY(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, new[] { to }, () => new[] { gameObject.transform.position.y }, v => { var p = gameObject.transform.position; p.y = v[0]; gameObject.transform.position = p; });
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, V(to), () => V(gameObject.transform.localPosition), v => gameObject.transform.localPosition = V(v));
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, new[] { to }, () => new[] { gameObject.transform.localPosition.x }, v => gameObject.transform.localPosition.x = v[0]);
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, new[] { to }, () => new[] { gameObject.transform.localPosition.y }, v => gameObject.transform.localPosition.y = v[0]);

    /// <summary>Moves along the points; as LeanTween's spline, the first and last points are only control points.</summary>
    public static LTDescr moveSpline(GameObject gameObject, Vector3[] to, float time)
    {
        // LeanTween needs at least four points and follows a smooth Catmull-Rom curve through the
        // inner ones; this stub goes in straight segments between them, for A, B, C, D straight
        // from B to C, and with fewer than four points it uses them all as the path.
        var path = to.Length >= 4 ? to.Skip(1).Take(to.Length - 2).ToArray() : to.ToArray();
        var lengths = new float[path.Length];
        for (var i = 1; i < path.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(path[i - 1], path[i]);
        Vector3 At(float k)
        {
            var total = lengths[path.Length - 1];
            if (path.Length == 1 || total <= 0) return path[path.Length - 1];
            var d = Mathf.Clamp01(k) * total;
            var i = 1;
            while (i < path.Length - 1 && lengths[i] < d) i++;
            var seg = lengths[i] - lengths[i - 1];
            return Vector3.Lerp(path[i - 1], path[i], seg <= 0 ? 1 : (d - lengths[i - 1]) / seg);
        }
        return Push(gameObject, time, new[] { 1f }, () => new[] { 0f }, v => gameObject.transform.position = At(v[0]));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, V(to), () => V(gameObject.transform.localScale), v => gameObject.transform.localScale = V(v));
    public static LTDescr scaleX(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, new[] { to }, () => new[] { gameObject.transform.localScale.x }, v => gameObject.transform.localScale.x = v[0]);
    public static LTDescr scaleY(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, new[] { to }, () => new[] { gameObject.transform.localScale.y }, v => gameObject.transform.localScale.y = v[0]);

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, V(to), () =>
        {
            // Like LeanTween, start from the local euler angle nearest to the target.
            var e = gameObject.transform.localEulerAngles;
            float near(float a, float b) { while (a - b > 180) a -= 360; while (b - a > 180) a += 360; return a; }
            return new[] { near(e.x, to.x), near(e.y, to.y), near(e.z, to.z) };
        }, v => gameObject.transform.localRotation = Quaternion.Euler(v[0], v[1], v[2]));

    // Colour targets: a SpriteRenderer on the object, else its UI Graphic.
    static Color GetColor(GameObject go) =>
        go.GetComponent<SpriteRenderer>() is SpriteRenderer s ? s.color : go.GetComponent<Graphic>() is Graphic g ? g.color : Color.white;
    static void SetColor(GameObject go, Color c)
    {
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer s) s.color = c;
        else if (go.GetComponent<Graphic>() is Graphic g) g.color = c;
    }
    static LTDescr Alpha(GameObject go, float to, float time) =>
        Push(go, time, new[] { to }, () => new[] { GetColor(go).a }, v => { var c = GetColor(go); c.a = v[0]; SetColor(go, c); });

    public static LTDescr alpha(GameObject gameObject, float to, float time) => Alpha(gameObject, to, time);
    public static LTDescr alpha(RectTransform rectTrans, float to, float time) => Alpha(rectTrans.gameObject, to, time);
    public static LTDescr alphaText(RectTransform rectTransform, float to, float time) => Alpha(rectTransform.gameObject, to, time);
    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time) => Alpha(rectTransform.gameObject, to, time);
    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float alpha, float time) =>
        Push(canvasGroup.gameObject, time, new[] { alpha }, () => new[] { canvasGroup.alpha }, v => canvasGroup.alpha = v[0]);
    public static LTDescr color(GameObject gameObject, Color to, float time) =>
        Push(gameObject, time, C(to), () => C(GetColor(gameObject)), v => SetColor(gameObject, C(v)));

    public static LTDescr value(float from, float to, float time) => Push(null, time, new[] { to }, () => new[] { from }, v => { });
    public static LTDescr value(GameObject gameObject, float from, float to, float time) => Push(gameObject, time, new[] { to }, () => new[] { from }, v => { });
    public static LTDescr value(GameObject gameObject, Color from, Color to, float time) => Push(gameObject, time, C(to), () => C(from), v => { });
    public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time) => Push(gameObject, time, V(to), () => V(from), v => { });
    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time) => Push(gameObject, time, new[] { to.x, to.y }, () => new[] { from.x, from.y }, v => { });

    /// <summary>Penner's easing curves; easeShake and punch swing out and back to the start value.</summary>
    internal static float Ease(LeanTweenType type, float t)
    {
        var name = type.ToString();
        // Here punch and easeShake make one full sine swing, out at a quarter, the other way at
        // three quarters and back to the start at the end, while LeanTween's curves for them shake
        // several times as they die out.
        if (type == LeanTweenType.easeShake || type == LeanTweenType.punch) return (float)Math.Sin(2 * Math.PI * t);
        // easeSpring is drawn as easeOutBack, a single overshoot, unlike LeanTween's own spring
        // formula.
        if (type == LeanTweenType.easeSpring) name = "easeOutBack";
        // Any type whose name does not start with ease, animationCurve included, eases linearly;
        // this stub has no setEase taking an AnimationCurve, which LeanTween offers.
        if (!name.StartsWith("ease")) return t;
        if (name.StartsWith("easeInOut")) { var k = name.Substring(9); return t < 0.5f ? In(k, 2 * t) / 2 : 1 - In(k, 2 - 2 * t) / 2; }
        if (name.StartsWith("easeIn")) return In(name.Substring(6), t);
        return 1 - In(name.Substring(7), 1 - t);
    }

    static float In(string kind, float t)
    {
        switch (kind)
        {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1 - (float)Math.Cos(t * Math.PI / 2);
            case "Expo": return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
            case "Circ": return 1 - (float)Math.Sqrt(Math.Max(0, 1 - t * t));
            case "Back": return t * t * (2.70158f * t - 1.70158f);
            case "Elastic": return t <= 0 || t >= 1 ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
            case "Bounce":
                var u = 1 - t;
                var b = u < 1 / 2.75f ? 7.5625f * u * u : u < 2 / 2.75f ? 7.5625f * (u -= 1.5f / 2.75f) * u + 0.75f
                    : u < 2.5f / 2.75f ? 7.5625f * (u -= 2.25f / 2.75f) * u + 0.9375f : 7.5625f * (u -= 2.625f / 2.75f) * u + 0.984375f;
                return 1 - b;
            default: return t;
        }
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanScale(this Transform transform, Vector3 to, float time) => LeanTween.scale(transform.gameObject, to, time);
}
