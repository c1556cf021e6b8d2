// The canvas's other panel prefabs, each tagged with its panel name: HUD, LooseScreen, Missions,
// Settings, Shop, Store, Tutorial, Reward and MissionNotifier.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each of the canvas's other panels in code, one static method per panel.
    /// </summary>
    static class CanvasPanels
    {
        /// <summary>
        /// The number of ball tiles in the shop grid. With two columns, 10 tiles fill five rows.
        /// </summary>
        const int BallCount = 10;

        /// <summary>The in-match HUD: the score, the gems picked up, the "GO!" text, coins and settings.</summary>
        public static GameObject Hud()
        {
            // HUD and HudElements both sit on the root. HudElements is the target for the coin
            // display and the settings button, while HUD only receives references.
            var root = CanvasKit.Panel("HUD");
            var hud = root.Add<HUD>();
            var elements = root.Add<HudElements>();
            var t = root.transform;
            // The score text starts empty and the gem count starts at "0".
            var score = Build.Text("ScoreText", t);
            var gems = Build.Text("GemText", t, "0");
            CanvasKit.Coins(t, elements);
            CanvasKit.Button("SettingsButton", t, elements, "OnSettingsButton");
            // "GO!" and "Ready" pop in from nothing and shrink away again.
            var go = Build.Text("GoText", t);
            // A zero scale keeps the text invisible until GoTextUi tweens it up.
            go.transform.localScale = Vector3.zero;
            var goText = go.gameObject.Add<GoTextUi>(g =>
            {
                // The cast requires the text built by Build.Text to sit on a RectTransform, which
                // GoTextUi then moves.
                g.GoRectTransform = (RectTransform)go.transform;
                g.MoveInValue = new Vector2(1, 1);
                g.Delay = 0.6f;
                g.TweenTime = 0.3f;
            });
            // HUD gets the tween script and both counters. HudElements is reached only through the
            // buttons wired above.
            hud.goTextScript = goText;
            hud.gemText = gems;
            hud.ScoreText = score;
            return root;
        }

        /// <summary>The result screen: records, coins won, boost or continue, play again, the
        /// player's character, the native ad and its no-coins popup.</summary>
        public static GameObject LooseScreen()
        {
            var root = CanvasKit.Panel("LooseScreen");
            var screen = root.Add<LooseScreen>();
            var t = root.transform;

            // The two record titles start hidden (false), while the four placeholder texts below
            // are active.
            var bestTimeTitle = Build.Image("BestTimeTitle", t, false);
            var bestGoalsTitle = Build.Image("BestGoalsTitle", t, false);
            var totalTime = Build.Text("TotalTimePlayedPlaceHolder", t);
            var bestTime = Build.Text("BestTimePlaceHolder", t);
            var currentGoals = Build.Text("CurrentGoalsPlaceHolder", t);
            var bestGoals = Build.Text("BestGoalsPlaceHolder", t);

            // Both shirt images sit under one Shirts object.
            var shirts = CanvasKit.Ui("Shirts", t);
            var playerShirt = Build.Image("PlayerShirt", shirts.transform);
            var opponentShirt = Build.Image("OpponentShirt", shirts.transform);

            var coinsPlaceHolder = Build.Text("CoinsPlaceHolder", t);
            var placeHolderImage = Build.Image("PlaceHolderImage", t).gameObject;
            var doubleText = Build.Text("DoubleYourWiningText", t, "Double your winnings!").gameObject;
            // The boost button is handed over twice below: the Button as BoostButon and its
            // GameObject as BoostButton.
            var boost = CanvasKit.Button("BoostButton", t, screen, "OnBoostButton");
            var continueButton = CanvasKit.Button("ContinueButton", t, screen, "OnContinue").gameObject;
            // Each method string must name a handler on the target passed just before it. Here
            // that is LooseScreen's PlayAgain, with no "On" prefix.
            CanvasKit.Button("PlayAgainButton", t, screen, "PlayAgain");
            CanvasKit.Button("OkayButton", t, screen, "OnOkayButton");
            CanvasKit.Button("MissionsButton", t, screen, "OnMissionButton");
            CanvasKit.Button("ShopButton", t, screen, "OnItemStoreButton");
            CanvasKit.SocialButtons(t, screen);
            CanvasKit.Coins(t, screen);

            // The screen has its own player character, separate from the menu's, with an animation
            // handler that LooseScreen receives as CharAnimHandler.
            var player = Build.Character("PlayerCharacter", t);
            player.Add<MenuCharactersHandler>(m => m.isOpponent = false);
            var anims = player.Add<LooseScreenCharacterAnimationsHandler>();

            // The share image and the screenshot panel both start hidden.
            var nativeShare = Build.Image("NativeShareImage", t, false).gameObject;
            var screenShot = CanvasKit.Ui("ScreenShotPanel", t, false);

            // The ad image and its close button are children of the hidden parent, so showing or
            // hiding the parent covers all three.
            var nativeAdParent = CanvasKit.Ui("NativeAdParent", t, false);
            var nativeAdImage = Build.Image("NativeAdImage", nativeAdParent.transform);
            CanvasKit.Button("NativeAdCloseButton", nativeAdParent.transform, screen, "OnNativeAdCloseButton");

            var coinsPop = CanvasKit.NoCoinsPopup(t, screen);

            screen.WinScreenSfx = Build.Clip("WinScreen", 2f);
            screen.DoubleYourWiningText = doubleText;
            screen.PlayerShirt = playerShirt;
            screen.OponentShirt = opponentShirt;
            screen.BoostButon = boost;
            screen.CoinsPlaceHolder = coinsPlaceHolder;
            screen.BoostButton = boost.gameObject;
            screen.ContinueButton = continueButton;
            screen.PlaceHolderImage = placeHolderImage;
            screen.PlayerCharacter = player;
            screen.NativeShareImage = nativeShare;
            screen.NativeAdParent = nativeAdParent;
            screen.NativeAdImage = nativeAdImage;
            screen.ScreenShotPanel = screenShot;
            screen.BestGoalsTitle = bestGoalsTitle;
            screen.BestTimeTitle = bestTimeTitle;
            screen.BestTimePlaceHolder = bestTime;
            screen.TotalTimePlayedPlaceHolder = totalTime;
            screen.BestGoalsPlaceHolder = bestGoals;
            screen.CurrentGoalsPlaceHolder = currentGoals;
            // The four sprites are built here and handed over; LooseScreen chooses among them.
            screen.WinMessage = Build.Sprite("YouWin");
            screen.LoseMessage = Build.Sprite("YouLose");
            screen.DrawMessage = Build.Sprite("Draw");
            screen.BestTime = Build.Sprite("BestTime");
            screen.CoinsPop = coinsPop;
            screen.CharAnimHandler = anims;
            return root;
        }

        /// <summary>The twelve missions: their rows, texts and thresholds.</summary>
        public static GameObject Missions()
        {
            // MissionsScript is the coin display's target. The back button uses a separate
            // HudElements.
            var root = CanvasKit.Panel("Missions");
            var missions = root.Add<MissionsScript>();
            // The bar's back button closes this panel (back to where it was opened from).
            var bar = root.Add<HudElements>();
            var t = root.transform;
            CanvasKit.Button("BackButton", t, bar, "OnBackButton");
            CanvasKit.Coins(t, missions);

            // The order of this list fixes the rows: entry i fills row "Mission{i+1}" with
            // MissionNumber i+1. Each threshold set further down must match its text. For example,
            // entry 0 reads "Hit 3 red targets" and DestroyRedValue is 3.
            var data = new List<Mission>
            {
                new Mission { Description = "Hit 3 red targets", NumberOfGems = 10 },
                new Mission { Description = "Hit 4 blue targets", NumberOfGems = 10 },
                new Mission { Description = "Hit 5 green targets", NumberOfGems = 15 },
                new Mission { Description = "Hit 6 yellow targets", NumberOfGems = 15 },
                new Mission { Description = "Unlock 2 balls", NumberOfGems = 20 },
                new Mission { Description = "Unlock 4 balls", NumberOfGems = 30 },
                new Mission { Description = "Unlock 6 balls", NumberOfGems = 40 },
                new Mission { Description = "Unlock 8 balls", NumberOfGems = 50 },
                new Mission { Description = "Score 5 goals in a match", NumberOfGems = 10 },
                new Mission { Description = "Score 10 goals in a match", NumberOfGems = 20 },
                new Mission { Description = "Score 15 goals in a match", NumberOfGems = 30 },
                new Mission { Description = "Score 20 goals in a match", NumberOfGems = 50 },
            };
            var list = CanvasKit.Ui("MissionList", t);
            // The row array is sized from the data list, so there is always one row per mission.
            var rows = new MissionObject[data.Count];
            // All twelve rows share the same locked and done sprites.
            var locked = Build.Sprite("MissionLocked");
            var unlocked = Build.Sprite("MissionDone");
            for (int i = 0; i < rows.Length; i++)
            {
                string name = "Mission" + (i + 1);
                var image = Build.Image(name, list.transform);
                var number = Build.Text(name + "Number", image.transform);
                var description = Build.Text(name + "Description", image.transform);
                var gems = Build.Text(name + "Gems", image.transform);
                // A C# for loop shares one i across iterations, so a lambda that captured i could
                // see its final value, 12. Copying it into n gives each row its own number.
                int n = i + 1;
                rows[i] = image.gameObject.Add<MissionObject>(m =>
                {
                    m.MissionNumber = n;
                    // MissionNumber receives the int and missionNumber the Text. The two fields
                    // differ only in case.
                    m.missionNumber = number;
                    m.description = description;
                    m.GemsCount = gems;
                    m.MissionImage = image;
                    m.MissionLockedSprite = locked;
                    m.MissionUnlockedSprite = unlocked;
                });
            }
            missions.missionObject = rows;
            missions.Missions = data;
            // Missions 1 to 4: 3, 4, 5 and 6 targets, matching the descriptions.
            missions.DestroyRedValue = 3;
            missions.DestroyBlueValue = 4;
            missions.DestroyGreenValue = 5;
            missions.DestroyYellowValue = 6;
            // Balls unlocked in all (ball 1 is owned from the start).
            missions.UnlockFiveShurikenValue = 2;
            missions.UnlockTenShurikenValue = 4;
            missions.UnlockFifteenShurikenValue = 6;
            missions.UnlockTwentyShurikenValue = 8;
            // Goals in one match.
            missions.MissionNineScoreRewardValue = 5;
            missions.MissionTenScoreRewardValue = 10;
            missions.MissionElevenScoreRewardValue = 15;
            missions.MissionTwelveScoreRewardValue = 20;
            return root;
        }

        /// <summary>The settings opened from the HUD; its back button closes it over the match.</summary>
        public static GameObject Settings()
        {
            // The component returned by CanvasKit.Settings is the coin display's target. The back
            // button goes through a HudElements added alongside it.
            var root = CanvasKit.Panel("Settings");
            var settings = CanvasKit.Settings(root);
            var bar = root.Add<HudElements>();
            CanvasKit.Button("BackButton", root.transform, bar, "OnBackButton");
            CanvasKit.Coins(root.transform, settings);
            return root;
        }

        /// <summary>The ball shop: a scrolling grid of ball tiles, random and direct buys, coins for a
        /// video, and the unlocked/total counter.</summary>
        public static GameObject Shop()
        {
            var root = CanvasKit.Panel("Shop");
            var shop = root.Add<Shop>();
            var balls = root.Add<FootballsShopHandler>();
            // The AudioSource on the root is handed to Shop as footballSource, together with the
            // 0.5 unlock clip.
            var source = root.Add<AudioSource>();
            var t = root.transform;
            CanvasKit.Button("BackButton", t, shop, "OnBackButton");
            CanvasKit.Coins(t, shop);
            var counter = Build.Text("UnlockedCount", t);

            // Tiles go under Content, inside Viewport, inside ScrollView, so the ScrollRect
            // scrolls them as one block.
            var scroll = CanvasKit.Ui("ScrollView", t);
            var viewport = CanvasKit.Ui("Viewport", scroll.transform);
            var content = CanvasKit.Ui("Content", viewport.transform);
            var scroller = scroll.Add<ScrollRect>(s =>
            {
                s.viewport = (RectTransform)viewport.transform;
                s.content = (RectTransform)content.transform;
            });
            var tiles = new List<ShopItem>();
            for (int i = 0; i < BallCount; i++)
            {
                string name = "Ball" + (i + 1);
                var tile = Build.Button(name, content.transform);
                // i % 2 picks the column (x is -150 or 150) and the integer i / 2 picks the row (y
                // drops 300 per row). For example, i = 5 gives (150, -600), and the last ball, i =
                // 9, sits at (150, -1200).
                tile.transform.localPosition = new Vector3(-150 + 300 * (i % 2), -300 * (i / 2), 0);
                var state = Build.Image(name + "State", tile.transform);
                var selection = Build.Image(name + "Selection", tile.transform);
                // The index is copied for the closure for the same reason as n in Missions.
                int index = i;
                var shopItem = tile.gameObject.Add<ShopItem>(s =>
                {
                    // Each tile points back to the FootballsShopHandler, and myIndex equals its
                    // place in the Balls list because tiles are added in loop order.
                    s.shopPanel = balls;
                    s.StateImage = state;
                    s.ItemSelection = selection;
                    s.myIndex = index;
                });
                tiles.Add(shopItem);
            }

            // Buying takes the "not enough coins" message as its argument; the message pops up and
            // hides itself.
            var random = Build.Button("BuyRandomButton", t);
            var randomPrice = Build.Text("RandomBuyPrice", random.transform);
            var direct = Build.Button("DirectBuyButton", t, false);
            var directPrice = Build.Text("DirectBuyPrice", direct.transform);
            var watch = CanvasKit.Button("WatchVideoButton", t, shop, "OnWatchAdForCoins");
            var watchReward = Build.Text("WatchAdReward", watch.transform);
            // The message starts hidden (false), and the ScaleTween targets the message object
            // itself.
            var notEnough = Build.Text("NotEnoughMessage", t, "Not enough coins!", false);
            notEnough.gameObject.Add<ScaleTween>(s =>
            {
                s.target = notEnough.gameObject;
                s.timeToScale = 1.5f;
                s.SizeUp = Vector3.one;
                s.SizeDown = new Vector3(0.5f, 0.5f, 0.5f);
                // When done, the tween scales between full size and half size over 1.5, then
                // resets and disables the message.
                s.shouldResetOnDone = true;
                s.shouldPlayOnStart = true;
                s.shouldDisableOnDone = true;
            });

            balls.LockedSprite = Build.Sprite("BallLocked");
            balls.UnlockedSprite = Build.Sprite("BallUnlocked");
            // Locked balls tint mid grey (0.5, 0.5, 0.5) and unlocked ones pure green.
            balls.lockedColor = new Color(0.5f, 0.5f, 0.5f);
            balls.UnlockedColor = new Color(0, 1, 0);
            balls.directBuyButton = direct.gameObject;
            balls.Balls = tiles;

            shop.Scroller = scroller;
            shop.footBallShopHandler = balls;
            shop.footballSource = source;
            shop.ItemUnlockedSfx = Build.Clip("ItemUnlocked", 0.5f);
            shop.BuyRandomButton = random.gameObject;
            shop.totalUnlockedItemsText = counter;
            shop.DirectBuyCurrencyText = directPrice;
            shop.RandomBuyCurrencyText = randomPrice;
            shop.WatchAdCurrencyText = watchReward;
            return root;
        }

        /// <summary>The coin store: three coin bundles and remove-ads with their prices (in the
        /// IAPManager's order), restore, free coins for the social links, and the success popup.</summary>
        public static GameObject Store()
        {
            var root = CanvasKit.Panel("Store");
            var store = root.Add<Store>();
            var t = root.transform;
            CanvasKit.Button("BackButton", t, store, "OnBackButton");
            CanvasKit.Coins(t, store);

            // Each product is bought with Store.OnIAP(index), index in the IAPManager's list.
            Text Product(string name, string price, out Text amount)
            {
                // Builds a product button holding a coins text, which comes back through out, and
                // a price text showing the given string, which is returned.
                var button = Build.Button(name, t);
                amount = Build.Text(name + "Coins", button.transform);
                return Build.Text(name + "Price", button.transform, price);
            }
            // The price texts are collected into pricesText below in this order: bundles one to
            // three, then remove-ads.
            var price1 = Product("Bundle1", "$0.99", out var coins1);
            var price2 = Product("Bundle2", "$1.99", out var coins2);
            var price3 = Product("Bundle3", "$3.99", out var coins3);
            // Remove-ads has a price but no coins text, so it is built outside Product.
            var removeAds = Build.Button("RemoveAds", t);
            var price4 = Build.Text("RemoveAdsPrice", removeAds.transform, "$2.99");
            // Store receives the restore button's GameObject as IOSRestoreButton.
            var restore = CanvasKit.Button("RestoreButton", t, store, "OnRestore").gameObject;

            // Free coins: a video, and once each the social links.
            var free = CanvasKit.Ui("FreeCoins", t);
            // This button gets no target from CanvasKit. Its listener is added next and goes to a
            // WatchAdForCurrency on the button itself, not to Store.
            var watch = CanvasKit.Button("WatchAdButton", free.transform);
            var watcher = watch.gameObject.Add<WatchAdForCurrency>();
            watch.onClick.AddPersistentListener(watcher, "OnWatchAdForCoins");
            void Social(string name, string method, int reward, System.Func<GameObject, Component> script)
            {
                // Each social button calls its Store method and shows its reward as "+" followed
                // by the constant, so a reward of 5 reads "+5". A coin image sits beside it.
                var button = CanvasKit.Button(name, free.transform, store, method);
                var gems = Build.Text(name + "Reward", button.transform, "+" + reward).gameObject;
                var gem = Build.Image(name + "Coin", button.transform).gameObject;
                // The factory adds the script, and the type switch gives that script the reward
                // text and coin image. A component of any other type gets neither.
                switch (script(button.gameObject))
                {
                    case FacebookButtonScript f: f.GemsText = gems; f.GemImage = gem; break;
                    case InstagramButtonScript i: i.GemsText = gems; i.GemImage = gem; break;
                    case RateUsButtonScript r: r.GemsText = gems; r.GemImage = gem; break;
                }
            }
            Social("FacebookButton", "OnFacebookButton", Constants.FacbookSharingCurrencyReward, g => g.Add<FacebookButtonScript>());
            Social("InstagramButton", "OnInstagramButton", Constants.InstagramSharingCurrenryReward, g => g.Add<InstagramButtonScript>());
            Social("RateUsButton", "OnRateButton", Constants.RateUsCurrencyReward, g => g.Add<RateUsButtonScript>());

            // The success popup starts hidden, with its text and okay button inside it.
            var success = CanvasKit.Ui("SuccessPop", t, false);
            var successText = Build.Text("CoinsSuccessDisplayText", success.transform);
            CanvasKit.Button("OkayButton", success.transform, store, "OnOkayButton");

            store.IOSRestoreButton = restore;
            store.SuccessPop = success;
            store.CoinsBundleOnePlaceHolder = coins1;
            store.CoinsBundleTwoPlaceHolder = coins2;
            store.CoinsBundleThreePlaceHolder = coins3;
            store.CoinsSuccessDisplayText = successText;
            // The array's order must stay bundle one, two, three, then remove-ads.
            store.pricesText = new[] { price1, price2, price3, price4 };
            return root;
        }

        /// <summary>The first-match tutorial: the hand and the swipe trails it draws, straight then
        /// curved.</summary>
        public static GameObject Tutorial()
        {
            var root = CanvasKit.Panel("Tutorial");
            var tutorial = root.Add<Tutorial>();
            var t = root.transform;
            // The swipe prompt shows at once. The two trails and the hand start hidden.
            var shoot = Build.Text("ShootImage", t, "Swipe to shoot!").gameObject;
            var straight = Build.Image("StraightFlicker", t, false);
            var curve = Build.Image("CurveFlicker", t, false);
            var hand = Build.Image("Hand", t, false).gameObject;
            // The hand rests at (0, -600), the same spot as SecondHandTarget1, so the second swipe
            // starts from where the hand waits.
            hand.transform.localPosition = new Vector3(0, -600, 0);
            Transform Target(string name, float x, float y)
            {
                // Each target is an empty UI object on the root, placed at a local position.
                var target = CanvasKit.Ui(name, t).transform;
                target.localPosition = new Vector3(x, y, 0);
                return target;
            }
            tutorial.shootImage = shoot;
            tutorial.Hand = hand;
            tutorial.straightFilcker = straight;
            tutorial.curveFlicker = curve;
            // The first target lies straight above the hand, giving the straight swipe. The second
            // path runs through (0, -600), (350, -250), (350, 150) and (100, 350), bending right
            // and back for the curved one.
            tutorial.FirstHandTarget = Target("FirstHandTarget", 0, 300);
            tutorial.SecondHandTarget1 = Target("SecondHandTarget1", 0, -600);
            tutorial.SecondHandTarget2 = Target("SecondHandTarget2", 350, -250);
            tutorial.SecondHandTarget3 = Target("SecondHandTarget3", 350, 150);
            tutorial.SecondHandTarget4 = Target("SecondHandTarget4", 100, 350);
            tutorial.time = 1f;
            tutorial.tweenType = LeanTweenType.linear;
            return root;
        }

        /// <summary>The coin reward popup; its button closes it and brings the characters back.</summary>
        public static GameObject Reward()
        {
            var root = CanvasKit.Panel("Reward");
            var reward = root.Add<RewardScreen>();
            // DisableObject sits on the same root, so the okay button's DisableThisObject acts on
            // the whole popup.
            var closer = root.Add<DisableObject>();
            var t = root.transform;
            var coins = Build.Text("CoinsText", t);
            CanvasKit.Button("OkayButton", t, closer, "DisableThisObject");
            reward.CoinsText = coins;
            return root;
        }

        /// <summary>The banner that slides in when a mission is done.</summary>
        public static GameObject MissionNotifier()
        {
            var root = CanvasKit.Panel("MissionNotifier");
            var notifier = root.Add<MissionNotifier>();
            var box = Build.Image("Notifier", root.transform);
            // The box starts at y 1200 and MoveOutValue is also 1200, so MoveInValue 800 is where
            // it shows and sliding out returns it to its start.
            box.transform.localPosition = new Vector3(0, 1200, 0);
            var description = Build.Text("Description", box.transform);
            var gems = Build.Text("NoOfGemsText", box.transform);
            notifier.notifier = (RectTransform)box.transform;
            notifier.MoveInValue = 800;
            notifier.MoveOutValue = 1200;
            notifier.Delay = 2f;
            notifier.TweenTime = 0.5f;
            notifier.NoOfGemsText = gems;
            notifier.Description = description;
            return root;
        }
    }
}
