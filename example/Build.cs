// Helpers the example host uses to lay out scenes and prefabs as the editor would: objects, their
// components and fields. Art is blank placeholders (named sprites, textures, clips and materials).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Build
    {
        public static GameObject Go(string name, Transform parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            return Place(go, parent, tag, active);
        }

        /// <summary>A UI object (with a RectTransform).</summary>
        public static GameObject Ui(string name, Transform parent, string tag = null, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            return Place(go, parent, tag, active);
        }

        static GameObject Place(GameObject go, Transform parent, string tag, bool active)
        {
            if (parent != null) go.transform.SetParent(parent, false);
            if (tag != null) go.tag = tag;
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
        {
            var c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        public static Text Text(string name, Transform parent, string text = "", bool active = true) =>
            Ui(name, parent, null, active).Add<Text>(t => t.text = text);

        public static Image Image(string name, Transform parent, bool active = true) =>
            Ui(name, parent, null, active).Add<Image>(i => i.sprite = Sprite(name));

        /// <summary>A button: an Image and a Button.</summary>
        public static Button Button(string name, Transform parent, bool active = true)
        {
            var go = Ui(name, parent, null, active);
            go.Add<Image>();
            return go.Add<Button>();
        }

        public static Sprite Sprite(string name) => new Sprite { name = name };
        public static Texture Texture(string name) => new Texture { name = name };
        public static AudioClip Clip(string name, float length = 1f) => new AudioClip { name = name, length = length };
        public static Material Material(string name) => new Material { name = name };

        /// <summary>A character's body: a skinned mesh with shorts, skin and shirt materials (0, 1, 2).</summary>
        public static SkinnedMeshRenderer Body(GameObject go) =>
            go.Add<SkinnedMeshRenderer>(r => r.sharedMaterials = new[] { Material("Shorts"), Material("Skin"), Material("Shirt") });

        /// <summary>A character (on the canvas or in the match): an Animator on the root, the body on a child.</summary>
        public static GameObject Character(string name, Transform parent)
        {
            var go = Go(name, parent);
            go.Add<Animator>();
            Body(Go(name + "Body", go.transform));
            return go;
        }
    }
}
