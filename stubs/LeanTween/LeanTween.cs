// Stand-in for the LeanTween tweening library: move, moveLocal, moveX, moveY, scale and cancel, with the
// LTDescr options the scripts set. Tweens advance with the frames (scaled time, or real time with
// setUseEstimatedTime) from a hidden runner object, and call their completion when they end.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear }

public class LTBezierPath
{
    readonly Vector3[] pts;
    public LTBezierPath(Vector3[] pts) { this.pts = pts; }
    public Vector3 point(float t)
    {
        float u = 1 - t;
        return pts[0] * (u * u * u) + pts[1] * (3 * u * u * t) + pts[2] * (3 * u * t * t) + pts[3] * (t * t * t);
    }
}

public class LTDescr
{
    internal GameObject target;
    internal Action<float> apply;
    internal Action begin;
    internal float duration, delay, passed;
    internal bool realTime, started;
    internal Action onComplete;
    internal Action<float> onUpdate;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType easeType) => this;
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    /// <summary>
    /// This flag is ignored in this stub, so a path tween never turns the object, unlike LeanTween,
    /// which rotates it to face along the path when the flag is set.
    /// </summary>
    public LTDescr setOrientToPath(bool doesOrient) => this;
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { realTime = useEstimatedTime; return this; }

    /// <summary>Advances the tween; true when it has ended.</summary>
    internal bool Step()
    {
        if (target == null) return true;
        float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0) { delay -= dt; return false; }
        if (!started) { started = true; begin(); }
        passed += dt;
        float ratio = duration <= 0 ? 1 : Mathf.Clamp01(passed / duration);
        apply(ratio);
        onUpdate?.Invoke(ratio);
        if (ratio < 1) return false;
        onComplete?.Invoke();
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    void Update()
    {
        foreach (var t in tweens.ToArray())
            if (tweens.Contains(t) && t.Step()) tweens.Remove(t);
    }

    static LTDescr Add(GameObject target, float time, Func<Vector3> from, Vector3 to, Action<Vector3> set)
    {
        if (runner == null)
        {
            tweens.Clear();
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        var start = Vector3.zero;
        var d = new LTDescr { target = target, duration = time };
        d.begin = () => start = from();
        d.apply = r => set(Vector3.Lerp(start, to, r));
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => t.position, to, v => t.position = v);
    }
    public static LTDescr move(GameObject gameObject, LTBezierPath path, float time)
    {
        var t = gameObject.transform;
        var d = Add(gameObject, time, () => Vector3.zero, Vector3.one, v => { });
        d.apply = r => t.position = path.point(r);
        return d;
    }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => t.localPosition, to, v => t.localPosition = v);
    }
    public static LTDescr moveX(RectTransform rect, float to, float time) =>
        Add(rect.gameObject, time, () => rect.localPosition, new Vector3(to, 0, 0), v => rect.localPosition = new Vector3(v.x, rect.localPosition.y, rect.localPosition.z));
    public static LTDescr moveY(RectTransform rect, float to, float time) =>
        Add(rect.gameObject, time, () => rect.localPosition, new Vector3(0, to, 0), v => rect.localPosition = new Vector3(rect.localPosition.x, v.y, rect.localPosition.z));
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, () => t.localScale, to, v => t.localScale = v);
    }
    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);
    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);
}
