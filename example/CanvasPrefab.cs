// The canvas prefab that ReferenceManager instantiates once at launch: a Canvas with the UIManager, the
// splash shown while the panels are built, the UI camera the UIManager clones, the full cross-promo
// panel prefab, and the list of panel prefabs (each its own prefab, tagged with its panel name) that
// UIManager.Init instantiates under the canvas 1.5 s after start. The panels are in CanvasMenu.cs and
// CanvasPanels.cs, the shared parts in CanvasKit.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Prefabs
    {
        static GameObject canvas;
        static GameObject crossPromo;

        public static GameObject Canvas => canvas ?? (canvas = BuildCanvas());

        /// <summary>The full cross-promo panel (UIManager.AdPanelFull): a video and its close button.</summary>
        public static GameObject CrossPromo => crossPromo ?? (crossPromo = BuildCrossPromo());

        static GameObject BuildCanvas()
        {
            var root = Engine.Prefab("Canvas");
            var uiCanvas = root.Add<Canvas>();
            var splash = Build.Image("Splash", root.transform).gameObject;
            // The camera the UIManager clones and keeps across scene loads as the canvas's world camera.
            var uiCamera = Engine.Prefab("UICamera").Add<Camera>();
            var panels = new List<GameObject>
            {
                CanvasMenu.Panel(),
                CanvasPanels.Hud(),
                CanvasPanels.LooseScreen(),
                CanvasPanels.Missions(),
                CanvasPanels.Settings(),
                CanvasPanels.Shop(),
                CanvasPanels.Store(),
                CanvasPanels.Tutorial(),
                CanvasPanels.Reward(),
                CanvasPanels.MissionNotifier(),
            };
            root.Add<UIManager>(u =>
            {
                u.UICanvas = uiCanvas;
                u.splash = splash;
                u.AdPanelFull = CrossPromo;
                u.UICamera = uiCamera;
                u.Panels = panels;
            });
            return root;
        }

        static GameObject BuildCrossPromo()
        {
            var root = Engine.Prefab("CrossPromo");
            var video = Build.Ui("Video", root.transform).Add<RawImage>();
            var close = Build.Button("CloseButton", root.transform);
            // onClose takes a bool, which a persistent call here cannot carry, so the button's
            // inspector call is left to the person: tap CrossPromoButton onClose false.
            var closer = close.gameObject.Add<CrossPromoButton>(c => c.panel = root);
            root.Add<PlayAd>(p =>
            {
                p.video = video;
                p.shouldPlayOnStart = true;
                p.crossPromoButton = closer;
                p.onDoneEvent = new UnityEvent();
            });
            return root;
        }
    }
}
