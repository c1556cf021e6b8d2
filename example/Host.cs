// Runs the game as the engine would: registers the scenes, loads "Main", runs frames at 30 a second
// (as fast as it can), and carries out a person's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Drives the game from text commands, one line at a time.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Printed for any unknown command, or for a known one given too few words.
        /// </summary>
        public const string Help =
            "Commands: tap <Component>[#n] <Method> [argument] | escape | swipe [x y] | wait <seconds> | show | popup <button> | quit";

        public static void Launch()
        {
            // The path to remote-settings.txt beside the program is set only when nothing else has
            // set the variable, so an outside value always wins.
            if (Environment.GetEnvironmentVariable("GAME_REMOTE_SETTINGS") == null)
                Environment.SetEnvironmentVariable("GAME_REMOTE_SETTINGS", Path.Combine(AppContext.BaseDirectory, "remote-settings.txt"));
            // The three scene builders are registered by name before "Main" is loaded.
            Engine.RegisterScene("Main", Scenes.BuildMain);
            Engine.RegisterScene("LoadingScene", Scenes.BuildLoading);
            Engine.RegisterScene("ShootScene", Scenes.BuildShoot);
            SceneManager.LoadScene("Main");
            Wait(0.2f);
        }

        public static void Wait(float seconds)
        {
            // The seconds are rounded to whole frames. At 1/30 per frame, 0.2 gives 6 frames, and
            // 0.05 gives 1.5, which Math.Round turns into 2. Anything under half a frame runs
            // none.
            int frames = (int)Math.Round(seconds / Engine.FrameTime);
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        /// <summary>Carries out one command line; false when the person quits.</summary>
        public static bool Run(string line)
        {
            // Splitting drops empty entries, so a blank line does nothing and returns true.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "quit": return false;
                // Everything from the fourth word on is joined back with single spaces into one
                // argument. One frame then runs so the tap takes effect.
                case "tap" when words.Length >= 3: Tap(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); Engine.Frame(); break;
                case "escape": Input.Press(KeyCode.Escape); Engine.Frame(); break;
                case "swipe":
                    // The swipe goes ahead only when Shoot.share exists and is active and enabled.
                    // Without numbers it uses x 0 and y 1.
                    if (Shoot.share == null || !Shoot.share.isActiveAndEnabled) { Console.WriteLine("Nothing to kick"); break; }
                    Shoot.share.Swipe(words.Length > 1 ? Number(words[1]) : 0f, words.Length > 2 ? Number(words[2]) : 1f);
                    Engine.Frame();
                    break;
                // Wait needs exactly one number. A word that isn't a number makes float.Parse
                // throw out of Run.
                case "wait" when words.Length == 2: Wait(Number(words[1])); break;
                case "show": Console.Write(Show()); break;
                case "popup" when words.Length >= 2:
                    // "dismiss" closes the popup. Any other words are joined and pressed as the
                    // action's name.
                    if (MNPopup.Shown == null) Console.WriteLine("No popup");
                    else if (words[1] == "dismiss") MNPopup.Shown.Dismiss();
                    else MNPopup.Shown.PressAction(string.Join(" ", words.Skip(1)));
                    break;
                default: Console.WriteLine(Help); break;
            }
            return true;
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same under any locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Calls a handler as a button's inspector wiring would: on the first active component of the type (or the n-th with Type#n).</summary>
        public static void Tap(string component, string method, string argument = null)
        {
            var parts = component.Split('#');
            // Types are matched by simple name among the Components in UIManager's assembly. An
            // unknown name finds nothing and prints "No active".
            var type = typeof(UIManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
            var found = type == null ? new UnityEngine.Object[0] : UnityEngine.Object.FindObjectsOfType(type);
            // With "#n", n counts into the found objects in the order FindObjectsOfType returns
            // them. Without it, the first one is used.
            int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            if (index >= found.Length) { Console.WriteLine("No active " + component); return; }
            var target = found[index];
            // The first method with that name and the right parameter count wins: none without an
            // argument, one with it.
            var m = type.GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
            if (m == null) { Console.WriteLine("No handler " + parts[0] + "." + method); return; }
            // An exception thrown inside the handler arrives wrapped and is printed from
            // InnerException. Conversion errors print their message.
            try { m.Invoke(target, argument == null ? null : new[] { Argument(argument, m.GetParameters()[0].ParameterType, (Component)target) }); }
            catch (System.Reflection.TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException) { Console.WriteLine(e.Message); }
        }

        /// <summary>A handler's argument: a number or text, or an object named in the same hierarchy as the button.</summary>
        static object Argument(string text, Type type, Component target)
        {
            // Any other parameter type is converted from the text, so "2" becomes 2 for an int.
            if (type != typeof(GameObject)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            // A GameObject argument is looked up by name under the target's root, inactive objects
            // included, and the first match is used.
            var found = target.transform.root.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == text);
            return found?.gameObject ?? throw new ArgumentException("No object named " + text);
        }

        /// <summary>What the screen shows: the canvas's active panels with their texts, the clock and the score bar.</summary>
        public static string Show()
        {
            // Only active panels under UICanvas are listed, each labelled by its tag or, when
            // Untagged, its name. Texts show only when not empty, and images only when not white
            // and not fully transparent.
            var sb = new StringBuilder();
            var ui = UnityEngine.Object.FindObjectOfType<UIManager>();
            if (ui != null)
                foreach (Transform panel in ui.UICanvas.transform)
                {
                    if (!panel.gameObject.activeInHierarchy) continue;
                    sb.AppendLine("[" + (panel.tag == "Untagged" ? panel.name : panel.tag) + "]");
                    foreach (var text in panel.GetComponentsInChildren<Text>())
                        if (text.text.Length > 0) sb.AppendLine("  " + text.name + ": " + text.text);
                    foreach (var image in panel.GetComponentsInChildren<Image>())
                        if (image.color != Color.white && image.color.a > 0) sb.AppendLine("  " + image.name + ": " + image.color);
                    foreach (var body in panel.GetComponentsInChildren<SkinnedMeshRenderer>())
                        sb.AppendLine("  " + body.name + ": " + string.Join(", ", body.materials.Select(m => m.name + " " + m.color + (m.mainTexture == null ? "" : " " + m.mainTexture.name))));
                    foreach (var button in panel.GetComponentsInChildren<Button>())
                        sb.AppendLine("  (" + button.name + (button.interactable ? "" : ", disabled") + ")");
                }
            // The lines after the panels appear only when their object is found: loading progress,
            // clock, goals and coins earned, pause buttons, score bar and music.
            var loading = UnityEngine.Object.FindObjectOfType<LoadingScene>();
            if (loading != null) sb.AppendLine("[Loading] " + loading.FootballStatsText.text + " (" + loading.fillerImage.fillAmount.ToString("0.0", CultureInfo.InvariantCulture) + ")");
            var timer = UnityEngine.Object.FindObjectOfType<HudTimer>();
            if (timer != null) sb.AppendLine("Clock: " + timer._timerText.text);
            var hud = UnityEngine.Object.FindObjectOfType<HUDManager>();
            if (hud != null) sb.AppendLine("Goals: " + hud.GoalsCounterText.text + ", coins earned: " + hud.CoinsCounterText.text + (GameplayReferences.instance.RainParticle.activeSelf ? ", raining" : ""));
            if (hud != null && hud.PauseScreen.activeInHierarchy)
                sb.AppendLine("[Pause] " + string.Join(" ", hud.PauseScreen.GetComponentsInChildren<Button>().Select(b => "(" + b.name + (b.interactable ? "" : ", disabled") + ")")));
            if (hud != null && hud.ScoreBar.activeInHierarchy) sb.AppendLine("Score bar: " + hud.ScoreBarImage.fillAmount.ToString("0.0", CultureInfo.InvariantCulture));
            // The null-conditional chain skips the music line when the manager or its audio
            // handler is missing.
            var music = ReferenceManager.instance?.audioHandler?.MusicAudioSource;
            if (music != null) sb.AppendLine("Music: " + (music.isPlaying ? music.clip.name : "off"));
            if (MNPopup.Shown != null) sb.AppendLine("Popup: " + MNPopup.Shown.title + " [" + string.Join(", ", MNPopup.Shown.actions.Select(a => a.Key)) + "]");
            // The coin total is always printed last.
            sb.AppendLine("Coins: " + PreferenceManager.GetCurrency);
            return sb.ToString();
        }
    }
}
