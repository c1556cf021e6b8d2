// Parts the canvas's panel prefabs share: panel roots, buttons wired as the inspector would, coin
// displays, the social buttons, the no-coins popup, the settings content (the main menu's settings
// panel and the Settings panel hold the same), and the kit palette (the same as the GameManager's in
// the Main scene).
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

        /// <summary>The coin display: a bar with the coin icon (opens the store through
        /// target.OnCoinsIcon) and the total, kept by CurrenyUi.</summary>
        public static GameObject Coins(Transform parent, Object target, string name = "CoinsBar")
        {
            var bar = Ui(name, parent);
            Button("CoinsButton", bar.transform, target, "OnCoinsIcon");
            var text = Build.Text("CoinsText", bar.transform);
            text.gameObject.Add<CurrenyUi>(c => c.currencyText = text);
            return bar;
        }

        /// <summary>The Facebook, Instagram and Rate buttons, wired to target's handlers of those names.</summary>
        public static void SocialButtons(Transform parent, Object target)
        {
            Button("FacebookButton", parent, target, "OnFacebookButton");
            Button("InstagramButton", parent, target, "OnInstagramButton");
            Button("RateButton", parent, target, "OnRateButton");
        }

        /// <summary>The no-coins popup (inactive): watch a video for coins (target.OnWatchAd) or open
        /// the store (target.OnCoinsIcon).</summary>
        public static GameObject NoCoinsPopup(Transform parent, Object target)
        {
            var popup = Ui("CoinsPop", parent, false);
            popup.Add<NoCoinsScreen>();
            Build.Text("NoCoinsMessage", popup.transform, "Not enough coins!");
            Button("WatchAdButton", popup.transform, target, "OnWatchAd");
            Button("StoreButton", popup.transform, target, "OnCoinsIcon");
            return popup;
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
            SocialButtons(buttons.transform, settings);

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
