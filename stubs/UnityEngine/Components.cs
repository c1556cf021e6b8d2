// Stand-in for the Unity engine's plain components and assets (Animator, AudioSource, AudioClip, Renderer,
// Material, Texture, Sprite, Camera, Canvas, Rigidbody, Collider, Collision). They draw and play nothing;
// they keep what they were told (trigger, parameters, clip, playing, colour, texture) so it can be seen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { public float length = 1f; }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; parameters[name] = true; }
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f, spatialBlend, maxDistance = 500f;
        float endsAt = -1f;
        public bool isPlaying => enabled && gameObject.activeInHierarchy && (loop ? endsAt >= 0 : Time.time < endsAt);
        public void Play()
        {
            if (clip == null) return;
            endsAt = Time.time + clip.length;
            Debug.Log("Audio: " + gameObject.name + " plays " + clip.name + (loop ? " (loop)" : ""));
        }
        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null) return;
            endsAt = System.Math.Max(endsAt, Time.time + oneShot.length);
            Debug.Log("Audio: " + gameObject.name + " plays " + oneShot.name);
        }
        public void Stop() => endsAt = -1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        Material[] instanced;
        public Material[] materials => instanced ?? (instanced = sharedMaterials.Select(m => m == null ? new Material() : new Material { name = m.name, color = m.color, mainTexture = m.mainTexture }).ToArray());
        public Material material => materials[0];
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    /// <summary>A camera at its position looking along +z, 100 screen pixels a unit from the screen's centre.</summary>
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(Screen.width / 2f + local.x * 100f, Screen.height / 2f + local.y * 100f, local.z);
        }
    }
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }
    public class Canvas : Behaviour { public Camera worldCamera; }

    public class Rigidbody : Component
    {
        public void AddForce(Vector3 force) { }
    }

    /// <summary>A box of the given size around the object's position (the kick kit tests paths against it).</summary>
    public class Collider : Component { public bool isTrigger; public Vector3 size = Vector3.one; }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
        public Collision(GameObject other, Vector3 point) { gameObject = other; contacts = new[] { new ContactPoint { point = point } }; }
    }
}
