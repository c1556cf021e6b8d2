// Stand-in for the flick-to-shoot kit (Shoot, GoalDetermine, Area, DifficultyManager): geometry only, no
// physics. A swipe kicks the ball in a straight line at a point on the goal plane; triggers on the way
// (gems) get OnTriggerEnter, a solid collider stops it, and it is a goal when it crosses inside the frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Where the ball crossed the goal line.</summary>
public enum Area { None, Left, Center, Right }

public class Shoot : MonoBehaviour
{
    public delegate void ShootAction();
    public delegate void CollisionAction(Collision collision);
    public static event ShootAction EventShoot;
    public static event CollisionAction EventOnCollisionEnter;
    public static Shoot share;

    public GoalDetermine goal;
    public float flightTime = 0.6f;

    Vector3 from, to;
    float flown = -1f;
    readonly List<(float t, Collider collider)> hits = new List<(float, Collider)>();

    void Awake() { share = this; }

    public bool IsFlying => flown >= 0f;

    /// <summary>A swipe: kicks the ball at the point (x across from the goal's centre, y up) on the goal plane.</summary>
    public void Swipe(float x, float y)
    {
        if (IsFlying || !isActiveAndEnabled) return;
        from = transform.position;
        to = goal.transform.position + new Vector3(x, y, 0);
        var own = GetComponent<Collider>();
        hits.Clear();
        foreach (var c in FindObjectsOfType(typeof(Collider)).Cast<Collider>())
        {
            if (c == own) continue;
            float t = Enter(from, to, c.transform.position, c.size);
            if (t >= 0f && t <= 1f) hits.Add((t, c));
        }
        hits.Sort((a, b) => a.t.CompareTo(b.t));
        flown = 0f;
        EventShoot?.Invoke();
    }

    void Update()
    {
        if (!IsFlying) return;
        flown += Time.deltaTime;
        float t = Mathf.Clamp01(flown / flightTime);
        while (hits.Count > 0 && hits[0].t <= t)
        {
            var (at, c) = hits[0];
            hits.RemoveAt(0);
            if (c == null || !c.gameObject.activeInHierarchy) continue;
            if (c.isTrigger)
            {
                foreach (var b in c.GetComponents<MonoBehaviour>()) Message(b, "OnTriggerEnter", GetComponent<Collider>());
                continue;
            }
            transform.position = Vector3.Lerp(from, to, at);
            flown = -1f;
            EventOnCollisionEnter?.Invoke(new Collision(c.gameObject, transform.position));
            GoalDetermine.Finish(false, Area.None);
            return;
        }
        transform.position = Vector3.Lerp(from, to, t);
        if (t < 1f) return;
        flown = -1f;
        goal.Judge(to);
    }

    static void Message(MonoBehaviour target, string name, object arg)
    {
        var m = target.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        m?.Invoke(target, new[] { arg });
    }

    /// <summary>Where along the segment (0..1) it first enters the box, or -1.</summary>
    static float Enter(Vector3 a, Vector3 b, Vector3 centre, Vector3 size)
    {
        float tMin = 0f, tMax = 1f;
        float[] p = { a.x, a.y, a.z }, d = { b.x - a.x, b.y - a.y, b.z - a.z };
        float[] lo = { centre.x - size.x / 2, centre.y - size.y / 2, centre.z - size.z / 2 };
        float[] hi = { centre.x + size.x / 2, centre.y + size.y / 2, centre.z + size.z / 2 };
        for (int i = 0; i < 3; i++)
        {
            if (System.Math.Abs(d[i]) < 1e-6f) { if (p[i] < lo[i] || p[i] > hi[i]) return -1f; continue; }
            float t1 = (lo[i] - p[i]) / d[i], t2 = (hi[i] - p[i]) / d[i];
            tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
            tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
            if (tMin > tMax) return -1f;
        }
        return tMin;
    }
}

/// <summary>The goal frame on the goal line: its centre is the object's position, the ground at y 0.</summary>
public class GoalDetermine : MonoBehaviour
{
    public delegate void FinishShootAction(bool isGoal, Area area);
    public static event FinishShootAction EventFinishShoot;

    public float width = 7.32f;
    public float height = 2.44f;

    public void Judge(Vector3 point)
    {
        float x = point.x - transform.position.x;
        bool inside = System.Math.Abs(x) < width / 2 && point.y > 0f && point.y < height;
        Finish(inside, !inside ? Area.None : x < -width / 6 ? Area.Left : x > width / 6 ? Area.Right : Area.Center);
    }

    internal static void Finish(bool isGoal, Area area)
    {
        Debug.Log(isGoal ? "Kick: goal (" + area + ")" : "Kick: no goal");
        EventFinishShoot?.Invoke(isGoal, area);
    }
}

/// <summary>The kit's difficulty: nothing in the game reads it, so Reset has nothing to do.</summary>
public class DifficultyManager : MonoBehaviour
{
    public static DifficultyManager share;

    void Awake() { share = this; }

    public void Reset(bool keepLevel)
    {
    }
}
