/*
 * Exercises what follows a match: the result screen's buttons, replaying, continuing in endless
 * mode, the order of interstitial ads, coin rewards, missions and the cross-promo video over the
 * menu. Each test drives the game through the Game harness with text commands (tap a panel method,
 * wait seconds, escape, popup, swipe), then reads panels, preferences and the text log Game.Log.
 * Helpers such as FirstMatch and Results compose these commands so later checks start from a known
 * state. Log checks depend on order, so Since and Results take a log position before acting and
 * inspect only text written afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AfterMatchTests
{
    static UIManager Ui => ReferenceManager.instance.uiManager;
    static GameObject Panel(string tag) => Game.Panel(tag);
    static LooseScreen Result => Panel("LooseScreen").GetComponent<LooseScreen>();
    static MainMenu Menu => Panel("MainMenu").GetComponent<MainMenu>();
    /// <summary>
    /// Returns only the log text written after the given length, so a check sees one step's output
    /// and not the whole run's.
    /// </summary>
    static string Since(int start) => Game.Log.ToString().Substring(start);

    static void StartMatch(string mode = "OnQuickMatch") => Game.StartMatch(mode);

    /// <summary>The first Quick Match, won by ten goals (no obstacles while the tutorial is on).</summary>
    static void FirstMatch()
    {
        StartMatch();
        // Ten goals fill the quick-match bar, which wins at once; the wait lets the result screen
        // open.
        for (int i = 0; i < 10; i++) Game.Kick();
        Game.Run("wait 6");
    }

    [Fact]
    public void ResultScreenButtonsBoostLinkOpenPanelsAndLeave()
    {
        FirstMatch();
        Assert.True(Panel("LooseScreen").activeSelf);
        Assert.DoesNotContain("Exception", Game.Log.ToString());
        Assert.Equal("Win", Result.CharAnimHandler.GetComponent<Animator>().lastTrigger);

        int coins = PreferenceManager.GetCurrency;
        int earned = int.Parse(Result.CoinsPlaceHolder.text);
        Game.Run("tap LooseScreen OnBoostButton");
        // Boosting pays the result's earned coins a second time on top of the balance, so with 5
        // earned and 40 held the balance becomes 50.
        Assert.Equal(coins + 2 * earned, PreferenceManager.GetCurrency);
        Assert.Equal("+" + 2 * earned, Panel("Reward").GetComponent<RewardScreen>().CoinsText.text);
        Assert.True(Panel("Reward").activeSelf);
        Assert.False(Result.BoostButon.interactable);

        // The reward panel is dismissed first, so the link buttons are tapped on the result screen
        // itself.
        Game.Run("tap DisableObject DisableThisObject", "tap LooseScreen OnFacebookButton", "tap LooseScreen OnInstagramButton", "tap LooseScreen OnRateButton");
        foreach (var site in new[] { "www.facebook.com", "www.instagram.com", "play.google.com" })
            Assert.Contains("OpenURL: https://" + site, Game.Log.ToString());
        // Each of these result-screen buttons must open its own panel over the result screen.
        foreach (var (tap, panel) in new[] { ("OnMissionButton", "Missions"), ("OnCoinsIcon", "Store"), ("OnItemStoreButton", "Shop") })
        {
            Game.Run("tap LooseScreen " + tap);
            Assert.True(Panel(panel).activeSelf);
        }

        Game.Run("escape", "wait 1");
        Assert.True(Panel("MainMenu").activeSelf);
        Assert.False(Panel("LooseScreen").activeSelf);
    }

    [Fact]
    public void PlayAgainStartsAMatchOrAsksForCoinsAndOkayGoesThroughLoading()
    {
        FirstMatch();
        int played = PreferenceManager.GetGamesPlayed;
        Game.Run("tap LooseScreen PlayAgain", "wait 5");
        Assert.Equal(played + 1, PreferenceManager.GetGamesPlayed);
        Assert.True(Panel("HUD").activeSelf);
        Assert.True(Object.FindObjectOfType<HUDManager>().isActiveAndEnabled);

        Game.Run("wait 95");
        Assert.True(Panel("LooseScreen").activeSelf);
        // Removing all but 5 coins leaves too few to pay for another match, so PlayAgain must show
        // the coin popup instead of starting one.
        ReferenceManager.instance.currencyManager.RemoveFromCurrency(PreferenceManager.GetCurrency - 5);
        Game.Run("tap LooseScreen PlayAgain");
        Assert.True(Result.CoinsPop.activeSelf);
        // The refused replay must not count as a game played.
        Assert.Equal(played + 1, PreferenceManager.GetGamesPlayed);

        // The short wait catches the loading scene while it is up; after the longer wait it must
        // be gone, leaving the menu and a single ReferenceManager with no HUD.
        Game.Run("tap LooseScreen OnOkayButton", "wait 0.1");
        Assert.NotNull(Object.FindObjectOfType<LoadingScene>());
        Game.Run("wait 5");
        Assert.Null(Object.FindObjectOfType<LoadingScene>());
        Assert.True(Panel("MainMenu").activeSelf);
        Assert.Null(Object.FindObjectOfType<HUDManager>());
        Assert.Single(Object.FindObjectsOfType(typeof(ReferenceManager)));
    }

    [Fact]
    public void ContinueInEndlessGoesOnWithThirtySecondsAndTheSameScore()
    {
        StartMatch("OnEndlessMatch");
        Game.Kick();
        Game.Kick();
        // Waiting 45 seconds runs out the endless clock, which starts at thirty, so the result
        // screen offers Continue.
        Game.Run("wait 45");
        Assert.True(Result.ContinueButton.activeSelf);

        Game.Run("tap LooseScreen OnContinue", "wait 1");
        var hud = Object.FindObjectOfType<HUDManager>();
        Assert.False(Panel("LooseScreen").activeSelf);
        Assert.Equal(2, hud.GetGoalCounter());
        // Continuing gives about thirty seconds again and keeps the two goals, so the next kick
        // makes three.
        Assert.InRange(hud.Timer._currentTime, 28f, 30f);
        Assert.True(Panel("HUD").activeSelf);
        Assert.Contains("GoText: Ready", Game.Show());
        Game.Kick();
        Assert.Equal(3, hud.GetGoalCounter());
    }

    /// <summary>Ends the running match n times through the UIManager (as the game-over flow does) and
    /// names the interstitial each result showed.</summary>
    static List<string> Results(int n)
    {
        var shown = new List<string>();
        for (int i = 0; i < n; i++)
        {
            int start = Game.Log.Length;
            // OnScore(false) ends the match the way the game-over flow does; 3.5 seconds lets the
            // result and any ad appear.
            Ui.OnScore(false);
            Game.Run("wait 3.5");
            var log = Since(start);
            // Video is checked before native and native before interstitial, so one result that
            // logged several is named by the first match; "-" means no ad was logged.
            shown.Add(log.Contains("Ad: video") ? "video" : log.Contains("Ad: native") ? "native" : log.Contains("Ad: interstitial") ? "static" : "-");
        }
        return shown;
    }

    [Fact]
    public void InterstitialsAlternateOnTheResultScreenAndTheNativeAdCloses()
    {
        FirstMatch();
        // The very first result shows no video; the next two results show video and then native.
        Assert.DoesNotContain("Ad: video", Game.Log.ToString());
        Game.Run("tap LooseScreen PlayAgain", "wait 100");
        Assert.Contains("Ad: video at video", Game.Log.ToString());
        Assert.False(Result.NativeAdParent.activeSelf);

        Game.Run("tap LooseScreen PlayAgain", "wait 100");
        Assert.True(Result.NativeAdParent.activeSelf);
        Assert.Equal("native-ad", Result.NativeAdImage.sprite.name);
        // The character is hidden here to prove that closing the native ad turns it back on.
        Result.PlayerCharacter.SetActive(false); // as a popup over the screen leaves it
        Game.Run("tap LooseScreen OnNativeAdCloseButton");
        Assert.False(Result.NativeAdParent.activeSelf);
        Assert.True(Result.PlayerCharacter.activeSelf);
        Assert.True(GameplayReferences.instance.gamestatemanager.WinScreenParticles.activeSelf);
    }

    [Fact]
    public void InterstitialsComeOnEverySecondEndlessResultAndNeverWithAdsRemoved()
    {
        StartMatch("OnEndlessMatch");
        // In endless mode only every second result shows an ad, and those alternate video then
        // native.
        Assert.Equal(new[] { "-", "video", "-", "native", "-" }, Results(5));

        StartMatch("OnEndlessMatch");
        // With ads removed no result shows an ad, and Continue is still offered.
        PreferenceManager.AdsRemoved = 1;
        Assert.Equal(new[] { "-", "-", "-", "-" }, Results(4));
        Assert.True(Result.ContinueButton.activeSelf);
    }

    [Fact]
    public void InterstitialsAlternateVideoNativeStaticVideoOnEveryQuickMatchResultAfterTheFirst()
    {
        StartMatch();
        // In quick matches every result after the first shows an ad, cycling video, native,
        // static.
        Assert.Equal(new[] { "-", "video", "native", "static", "video", "native" }, Results(6));
    }

    [Fact]
    public void WatchingAnAdForCoinsPaysFiftyOncePerAd()
    {
        Game.Launch();
        Game.Run("wait 3", "popup OK", "tap MainMenu OnCoinsIcon");
        for (int i = 0; i < 3; i++) Game.Run("tap WatchAdForCurrency OnWatchAdForCoins");
        // Launch starts with 50 coins and each of the three ad watches pays 50, so the total is
        // 200.
        Assert.Equal(50 + 3 * 50, PreferenceManager.GetCurrency);
    }

    [Fact]
    public void ScoringAndUnlockingCompleteMissionsShownOnTheMissionsScreen()
    {
        StartMatch();
        var notifier = Panel("MissionNotifier");
        for (int i = 0; i < 5; i++) Game.Kick();
        Assert.True(notifier.activeSelf);
        Assert.Equal("Score 5 goals in a match", notifier.GetComponent<MissionNotifier>().Description.text);
        // After the 15-coin entry leaves 35, five goals in a row pay 1 through 5 (15 in all), and
        // the score-5 mission adds 10.
        Assert.Equal(35 + 15 + 10, PreferenceManager.GetCurrency);
        Game.Run("wait 4");
        Assert.False(notifier.activeSelf);

        Game.Run("wait 95", "tap LooseScreen OnItemStoreButton");
        // Four ads at 50 each give enough coins to buy a random ball.
        for (int i = 0; i < 4; i++) Game.Run("tap Shop OnWatchAdForCoins");
        Game.Run("tap Shop OnBuyRandom NotEnoughMessage");
        Assert.Equal("Unlock 2 balls", notifier.GetComponent<MissionNotifier>().Description.text);
        // 60 before the ads, plus 200 from ads, minus 100 for the ball, plus 20 for the unlock
        // mission.
        Assert.Equal(60 + 200 - 100 + 20, PreferenceManager.GetCurrency);

        Game.Run("wait 4", "tap Shop OnBackButton", "tap LooseScreen OnMissionButton");
        var rows = Panel("Missions").GetComponent<MissionsScript>().missionObject;
        // Rows 4 and 8 are the two completed missions: they show the unlocked sprite and a blank
        // number, while row 9 stays locked with its number, text and reward.
        foreach (int done in new[] { 4, 8 })
        {
            Assert.Same(rows[done].MissionUnlockedSprite, rows[done].MissionImage.sprite);
            Assert.Equal(" ", rows[done].missionNumber.text);
        }
        Assert.Same(rows[9].MissionLockedSprite, rows[9].MissionImage.sprite);
        Assert.Equal(("10", "Score 10 goals in a match", "20"), (rows[9].missionNumber.text, rows[9].description.text, rows[9].GemsCount.text));
    }

    [Fact]
    public void MissionsCompleteOnce()
    {
        Game.Launch();
        Game.Run("wait 3");
        var missions = ReferenceManager.instance.missionsScript;
        var notifier = Panel("MissionNotifier");
        int coins = PreferenceManager.GetCurrency;

        missions.CheckScoreUpdate(5);
        Assert.True(notifier.activeSelf);
        Game.Run("wait 4");
        // Repeating or exceeding the score-5 report and reporting three unlocked shurikens must
        // neither reshow the notifier nor pay again, so only the first 10 coins arrive.
        missions.CheckScoreUpdate(5);
        missions.CheckScoreUpdate(6);
        missions.CheckShurikenUnlockUpdate(3);
        Assert.False(notifier.activeSelf);
        Assert.Equal(coins + 10, PreferenceManager.GetCurrency);
    }

    static string Remote(string video)
    {
        // Each call writes a new uniquely named file so launches never read another test's remote
        // settings.
        var path = Path.Combine(Path.GetTempPath(), "remote-" + System.Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllLines(path, new[] { "CrossPromo=True", "CrossPromoVideo=" + video });
        return path;
    }

    static string LaunchedBefore(int adsRemoved = 0)
    {
        var prefs = Game.NewPrefs();
        Game.Launch(prefs);
        // Marking the first launch as done makes the next Launch with these preferences behave
        // like a returning player, which the cross promo requires.
        PreferenceManager.IsFirstLaunch = 0;
        PreferenceManager.AdsRemoved = adsRemoved;
        return prefs;
    }

    /// <summary>
    /// The enabled state of each menu AdEventReciever mesh: the promo hides them and closing it
    /// shows them again.
    /// </summary>
    static bool[] MenuMeshes() => Menu.GetComponentsInChildren<AdEventReciever>().Select(a => a.mesh.enabled).ToArray();

    [Fact]
    public void CrossPromoOpensOverTheMenuOnceAndClosesBringingTheCharactersBack()
    {
        Game.Launch(LaunchedBefore(), Remote("https://promo.example/a.mp4"));
        Game.Run("wait 6");
        var promo = Object.FindObjectOfType<PlayAd>();
        Assert.NotNull(promo);
        Assert.True(Panel("MainMenu").activeSelf);
        Assert.Equal("https://promo.example/a.mp4", promo.GetComponent<UnityEngine.Video.VideoPlayer>().url);
        Assert.Contains("Video: plays https://promo.example/a.mp4", Game.Log.ToString());
        // Both menu character meshes are hidden while the promo plays.
        Assert.Equal(new[] { false, false }, MenuMeshes());

        Game.Run("tap CrossPromoButton onClose false", "wait 1");
        Assert.Null(Object.FindObjectOfType<PlayAd>());
        Assert.Equal(new[] { true, true }, MenuMeshes());
        // Forcing another remote-settings update must not reopen the promo, so it shows once per
        // launch.
        RemoteSettings.ForceUpdate();
        Game.Run("wait 5");
        Assert.Null(Object.FindObjectOfType<PlayAd>());
    }

    [Fact]
    public void CrossPromoClosesOnANullAddressStopsLoadingOnABadOneAndStaysAwayOnFirstLaunchOrWithAdsRemoved()
    {
        Game.Launch(LaunchedBefore(), Remote("Null"));
        Game.Run("wait 6");
        Assert.Null(Object.FindObjectOfType<PlayAd>());
        Assert.Equal(new[] { true, true }, MenuMeshes());
        // The last activity-indicator line must end in "off", meaning loading stopped even though
        // no video opened.
        Assert.EndsWith("off", Game.Log.ToString().Split('\n').Last(l => l.StartsWith("Handheld: activity indicator ")).Trim());

        // An address the player can't open ends the loading indicator.
        Game.Launch(LaunchedBefore(), Remote("trailer.mp4"));
        Game.Run("wait 6");
        Assert.EndsWith("off", Game.Log.ToString().Split('\n').Last(l => l.StartsWith("Handheld: activity indicator ")).Trim());

        // Fresh preferences are a first launch, and the second set has ads removed; neither may
        // show or play the promo.
        foreach (var prefs in new[] { Game.NewPrefs(), LaunchedBefore(adsRemoved: 1) })
        {
            Game.Launch(prefs, Remote("https://promo.example/a.mp4"));
            Game.Run("wait 6");
            Assert.Null(Object.FindObjectOfType<PlayAd>());
            Assert.DoesNotContain("Video: plays", Game.Log.ToString());
        }
    }
}
