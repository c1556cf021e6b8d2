// Parts the canvas's panel prefabs share: panel roots, buttons wired as the inspector would, coin
// displays, menu characters, the settings content (the main menu's settings panel and the Settings
// panel hold the same), and the kit palette (the same as the GameManager's in the Main scene).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class CanvasKit
    {
        // The kit palette, in the GameManager's order, so the character screen's indices match it.
        public static Color[] ShortsColors => new[] { new Color(1, 1, 1), new Color(0, 0, 0), new Color(0, 0, 1), new Color(1, 0, 0) };
        public static Color[] ShirtsColors => new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(0, 1, 0) };
        public static readonly Texture[] Skins = { Build.Texture("SkinLight"), Build.Texture("SkinTan"), Build.Texture("SkinDark") };
        public static readonly Texture[] Shirts = { Build.Texture("ShirtPlain"), Build.Texture("ShirtStripes"), Build.Texture("ShirtHoops") };

        /// <summary>A panel prefab: its root is tagged with the panel's name and saved inactive, so
        /// nothing on it wakes before UIManager activates the panel.</summary>
        public static GameObject Panel(string tag)
        {
            var root = Engine.Prefab(tag);
            root.tag = tag;
            root.SetActive(false);
            return root;
        }

        public static GameObject Ui(string name, Transform parent, bool active = true) => Build.Ui(name, parent, null, active);

        /// <summary>A button whose click calls target.method, as wired in the inspector (handlers
        /// without parameters only: a persistent call here carries no argument).</summary>
        public static Button Button(string name, Transform parent, Object target = null, string method = null, bool active = true)
        {
            var button = Build.Button(name, parent, active);
            if (target != null && method != null) button.onClick.AddPersistentListener(target, method);
            return button;
        }

        /// <summary>The coin display: the coin icon (opens the store through target.method) and the
        /// total, kept by CurrenyUi.</summary>
        public static void Coins(Transform parent, Object target, string method, string textName = "CoinsText")
        {
            Button("CoinsButton", parent, target, method);
            var text = Build.Text(textName, parent);
            text.gameObject.Add<CurrenyUi>(c => c.currencyText = text);
        }

        /// <summary>A 3D character on the canvas: an Animator on the root, the body (shorts, skin,
        /// shirt materials) on a child.</summary>
        public static GameObject Character(string name, Transform parent, out SkinnedMeshRenderer body)
        {
            var go = Build.Go(name, parent);
            go.Add<Animator>();
            body = Build.Body(Build.Go(name + "Body", go.transform));
            return go;
        }

        /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
        public static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>The settings content on a panel: sound and vibration toggles, credits, social
        /// links, and the credits screen.</summary>
        public static SettingsScript Settings(GameObject panel)
        {
            var settings = panel.Add<SettingsScript>();
            var buttons = Ui("ButtonsPanel", panel.transform);
            var sound = Button("SoundButton", buttons.transform, settings, "OnSoundButton");
            var soundText = Build.Text("SoundState", sound.transform);
            var vibrate = Button("VibrateButton", buttons.transform, settings, "OnVibrateButton");
            var vibrateText = Build.Text("VibrationState", vibrate.transform);
            Button("CreditsButton", buttons.transform, settings, "OnCreditsButton");
            Button("FacebookButton", buttons.transform, settings, "OnFacebookButton");
            Button("InstagramButton", buttons.transform, settings, "OnInstagramButton");
            Button("RateButton", buttons.transform, settings, "OnRateButton");

            var credits = Ui("CreditsPanel", panel.transform, false);
            Build.Text("CreditsText", credits.transform, "Game design, art, code and sound: the team. Thanks for playing!");
            Button("CreditsCloseButton", credits.transform, settings, "OnCreditsCrossButton");

            settings.CreditsPanel = credits;
            settings.ButtonsPanel = buttons;
            SetField(settings, "SoundImageBackground", sound.GetComponent<Image>());
            SetField(settings, "VibratePanel", vibrate.GetComponent<Image>());
            SetField(settings, "On", Build.Sprite("ToggleOn"));
            SetField(settings, "OFF", Build.Sprite("ToggleOff"));
            SetField(settings, "soundText", soundText);
            SetField(settings, "vibrateText", vibrateText);
            return settings;
        }
    }
}
