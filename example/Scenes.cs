// The scenes the game loads by name, laid out as the editor would hold them: "Main" (the managers
// and the menu camera; the canvas comes from ReferenceManager's canvas prefab) and "LoadingScene".
// "ShootScene" is in ShootScene.cs, the canvas prefab in CanvasPrefab.cs.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Puts the managers on one root named Managers, with Audio and MenuCamera as its children,
        /// and PrivacyConsent on a root of its own. Components that other components need are kept
        /// in locals and wired in further down: the sfx source, AudioHandler, CurrencyManager,
        /// IapCallBakManager and the menu camera.
        /// </summary>
        public static void BuildMain()
        {
            var managers = Build.Go("Managers");
            var audio = Build.Go("Audio", managers.transform);
            // The music source comes first: AudioHandler.Start takes the first AudioSource as its music source.
            audio.Add<AudioSource>(s => s.loop = true);
            // This second AudioSource is the one handed to AudioHandler as sfxAudioSource below.
            var sfx = audio.Add<AudioSource>();
            var audioHandler = audio.Add<AudioHandler>(a =>
            {
                a.sfxAudioSource = sfx;
                a.BgMusic = new[] { Build.Clip("MenuMusic1", 120), Build.Clip("MenuMusic2", 120) };
                a.BgGamePlayMusic = Build.Clip("GamePlayMusic", 120);
                a.minRandomPitchVal = 0.01f;
                a.maxRandomPitchVal = 0.02f;
            });
            managers.Add<GameManager>(g =>
            {
                g.shortsColor = CanvasKit.ShortsColors;
                g.ShirtsColor = CanvasKit.ShirtsColors;
                g.availableSkins = CanvasKit.Skins;
                g.availableShirts = CanvasKit.Shirts;
            });
            managers.Add<GAManager>();
            var currency = managers.Add<CurrencyManager>();
            managers.Add<GameCentreManager>();
            managers.Add<RemoteSettingManager>(r => r._RemoteSettings = new[]
            {
                new RemoteDataType { Key = "CrossPromo", isString = true },
                new RemoteDataType { Key = "CrossPromoVideo", isString = true },
            });
            // This is created before IAPManager because every product below binds its SuccessEvent
            // to this component, by method name.
            var iapCallbacks = managers.Add<IapCallBakManager>();
            // Each product pairs a name, a store key and a type with the handler called on
            // success. The three coin packs go to OnIAP_2, OnIAP_3 and OnIAP_4. RemoveAds, the
            // only NonConsumable, goes to OnIAP_1.
            managers.Add<IAPManager>(m => m.Iaps = new[]
            {
                Product("Coins200", "coins_200", ProductType.Consumable, iapCallbacks, "OnIAP_2"),
                Product("Coins500", "coins_500", ProductType.Consumable, iapCallbacks, "OnIAP_3"),
                Product("Coins1200", "coins_1200", ProductType.Consumable, iapCallbacks, "OnIAP_4"),
                Product("RemoveAds", "remove_ads", ProductType.NonConsumable, iapCallbacks, "OnIAP_1"),
            });
            managers.Add<AdsManager>(a => a.AdPlacements = new[]
            {
                new AdPlacement { Name = "static" }, new AdPlacement { Name = "video" },
                new AdPlacement { Name = "rewarded" },
            });
            var menuCam = Build.Go("MenuCamera", managers.transform).Add<Camera>();
            // UtilityRefrences gets the Camera on the MenuCamera child, the same one created
            // above.
            managers.Add<UtilityRefrences>(u => u.menuCam = menuCam);
            var canvas = Prefabs.Canvas;
            managers.Add<ReferenceManager>(r =>
            {
                r.canvasPrefab = canvas;
                r.currencyManager = currency;
                r.audioHandler = audioHandler;
                // The canvas's UIManager must list a panel tagged Missions that carries a
                // MissionsScript. Find gives null when no panel matches, and the GetComponent call
                // on that null then throws.
                r.missionsScript = canvas.GetComponent<UIManager>().Panels.Find(p => p.tag == "Missions").GetComponent<MissionsScript>();
            });
            Build.Go("PrivacyConsent").Add<PrivacyConsent>();
        }

        /// <summary>
        /// Makes one product entry whose new SuccessEvent calls handler on target as a persistent
        /// listener. Only StoreKeyIos is set, so no other store key is given here.
        /// </summary>
        static IAPData Product(string name, string key, ProductType type, Object target, string handler)
        {
            var data = new IAPData { Name = name, StoreKeyIos = key, ProductType = type, SuccessEvent = new UnityEvent() };
            data.SuccessEvent.AddPersistentListener(target, handler);
            return data;
        }

        /// <summary>
        /// Builds the loading screen as a single root canvas. Filler and FootballStats are its
        /// children and are handed to LoadingScene, whose stats list holds just one fact.
        /// </summary>
        public static void BuildLoading()
        {
            var canvas = Build.Ui("LoadingCanvas", null);
            var filler = Build.Image("Filler", canvas.transform);
            var stats = Build.Text("FootballStats", canvas.transform);
            canvas.Add<LoadingScene>(l =>
            {
                l.fillerImage = filler;
                l.FootballStatsText = stats;
                l.stats = new[] { "A football match lasts 90 minutes, plus added time." };
            });
        }
    }
}
