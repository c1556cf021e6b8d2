/*
 * Covers the main menu: choosing a mode, coin checks and the no-coins popup, the kit selector and
 * its wrapping arrows, and settings that persist across launches. LaunchWithCoins sets the balance
 * right after Launch, before the menu finishes opening, so every coin check sees the chosen
 * amount. Panels are reached through the UIManager's panel dictionary.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Gets the menu from the UIManager's panel dictionary by its "MainMenu" key.
    /// </summary>
    static MainMenu Menu => ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>();

    static void LaunchWithCoins(int coins, string prefs = null)
    {
        // Fresh preferences are used unless the caller passes a set to relaunch with.
        prefs = prefs ?? Game.NewPrefs();
        Game.Launch(prefs);
        PreferenceManager.GetCurrency = coins;
        Game.Run("wait 3");
    }

    [Fact]
    public void QuickMatchShowsBothTeamsInDifferentKitsAndCountsAGame()
    {
        LaunchWithCoins(50);
        Game.Run("tap MainMenu OnQuickMatch");
        var screen = Game.Show();
        Assert.Contains("(SelectButton)", screen);
        Assert.Contains("(PlayButton)", screen);
        Assert.Equal(GameManager.GameMode.QuickMatch, GameManager.instance.CurrentMode);
        // Tapping Quick Match already counts one game played, before any match is played.
        Assert.Equal(1, PreferenceManager.GetGamesPlayed);
        var gm = GameManager.instance;
        Assert.NotEqual(gm.OwnShirtColor, gm.AwayShirtColor);
        Assert.NotEqual(gm.OwnShortColor, gm.AwayShortColor);
        var bodies = Menu.GetComponentsInChildren<SkinnedMeshRenderer>();
        Assert.Equal(2, bodies.Length);
        // Material 2 of each body carries the kit colour, and the two teams must differ.
        Assert.NotEqual(bodies[0].materials[2].color, bodies[1].materials[2].color);
    }

    [Fact]
    public void TooFewCoinsOpenTheNoCoinsPopupAndItsAdPaysFifty()
    {
        LaunchWithCoins(19);
        Game.Run("tap MainMenu OnEndlessMatch");
        Assert.True(Menu.CoinsPop.activeSelf);
        Game.Run("escape");
        Assert.False(Menu.CoinsPop.activeSelf);

        Game.Run("tap MainMenu OnEndlessMatch", "tap MainMenu OnWatchAd", "tap MainMenu OnWatchAd");
        // Two ads at 50 each take 19 coins to 119, and the popup closes.
        Assert.Equal(119, PreferenceManager.GetCurrency);
        Assert.False(Menu.CoinsPop.activeSelf);
        Assert.Contains("CoinsText: +50", Game.Show().Split("[Reward]")[1]);
    }

    [Fact]
    public void ModeCoinChecksAndCreateMatchRule()
    {
        LaunchWithCoins(15);
        Game.Run("tap MainMenu OnQuickMatch");
        // 15 coins are enough for a quick match but not for endless mode, and 14 are not enough
        // for a quick match.
        Assert.False(Menu.CoinsPop.activeSelf);
        Game.Run("tap MainMenu OnHomeButton", "tap MainMenu OnEndlessMatch");
        Assert.True(Menu.CoinsPop.activeSelf);
        Game.Run("escape");
        PreferenceManager.GetCurrency = 14;
        Game.Run("tap MainMenu OnQuickMatch");
        Assert.True(Menu.CoinsPop.activeSelf);
        // The refused quick match does not raise the games-played count beyond the first tap's 1.
        Assert.Equal(1, PreferenceManager.GetGamesPlayed);
        Game.Run("escape");

        // Without base currency the coins are checked only when games played equals NumberOfGamesToAllow.
        Menu.useBaseCurrency = false;
        // Games played is 1, so with the limit at 1 the 14 coins are checked and fall short; at 5
        // the check is skipped and the match setup opens; turning base currency back on checks the
        // coins again.
        Menu.NumberOfGamesToAllow = 1;
        Game.Run("tap MainMenu OnCreateMatch");
        Assert.True(Menu.CoinsPop.activeSelf);
        Game.Run("escape");
        Menu.NumberOfGamesToAllow = 5;
        Game.Run("tap MainMenu OnCreateMatch");
        Assert.False(Menu.CoinsPop.activeSelf);
        Assert.True(Menu.QuickMatchButton.activeSelf);
        Menu.useBaseCurrency = true;
        Game.Run("tap MainMenu OnCreateMatch");
        Assert.True(Menu.CoinsPop.activeSelf);
    }

    [Fact]
    public void KitArrowsWrapAndTheChosenKitIsTheMatchKit()
    {
        LaunchWithCoins(50);
        Game.Run("tap MainMenu OnQuickMatch", "tap MainMenu OnSelectButton");
        // The arrows appear only after the 0.6-second transition into kit selection, during which
        // the character grows to a scale of 550.
        Assert.False(Menu.LeftArrow.activeSelf);
        Game.Run("wait 0.6");
        Assert.True(Menu.LeftArrow.activeSelf && Menu.RightArrow.activeSelf && Menu.SkinButton.activeSelf && Menu.ShirtButton.activeSelf);
        Assert.Equal(550f, Menu.PlayerCharacter.transform.localScale.x, 1);

        var gm = GameManager.instance;
        var skins = gm.availableSkins;
        var body = Menu.PlayerCharacter.GetComponentInChildren<SkinnedMeshRenderer>();
        Game.Run("tap DisplayCharactersHandler OnRightArrowButton");
        var first = gm.SkinTexture;
        Assert.Same(first, body.materials[1].mainTexture);
        // Tapping right once per skin returns to the starting skin, so the right arrow wraps.
        for (int i = 0; i < skins.Length; i++) Game.Run("tap DisplayCharactersHandler OnRightArrowButton");
        Assert.Same(first, gm.SkinTexture);
        for (int i = 0; i < skins.Length && gm.SkinTexture != skins[0]; i++) Game.Run("tap DisplayCharactersHandler OnRightArrowButton");
        Game.Run("tap DisplayCharactersHandler OnLeftArrowButton");
        // From the first skin, left wraps to the last one.
        Assert.Same(skins[skins.Length - 1], gm.SkinTexture);

        Game.Run("tap DisplayCharactersHandler OnShortButton", "tap DisplayCharactersHandler OnLeftArrowButton");
        // The shorts choice sets the own-team shorts colour to one from the shortsColor list and
        // shows it on material 0.
        Assert.Equal(body.materials[0].color, gm.OwnShortColor);
        Assert.Contains(gm.OwnShortColor, gm.shortsColor);

        Game.Run("tap MainMenu OnBackButton", "wait 0.6");
        // Going back hides the selectors, shows the opponent again and shrinks the character to a
        // scale of 333.
        Assert.False(Menu.LeftArrow.activeSelf || Menu.BackButton.activeSelf);
        Assert.True(Menu.OpponentCharacter.activeSelf && Menu.SelectButton.activeSelf);
        Assert.Equal(333f, Menu.PlayerCharacter.transform.localScale.x, 1);

        Game.Run("tap MainMenu OnPlayButton", "wait 5");
        // The player's kit in the match is the one whose shirt texture is the chosen ShirtTexture;
        // its shorts may use either team's colour.
        var kit = Object.FindObjectsOfType(typeof(PlayerKitHandler)).Cast<PlayerKitHandler>().First(p => p.GetComponentInChildren<Renderer>().materials[2].mainTexture == gm.ShirtTexture);
        var shorts = kit.GetComponentInChildren<Renderer>().materials[0].color;
        Assert.True(shorts == gm.OwnShortColor || shorts == gm.AwayShortColor);
    }

    [Fact]
    public void SettingsKeepSoundAndVibrationAndOpenTheirAddresses()
    {
        var prefs = Game.NewPrefs();
        LaunchWithCoins(50, prefs);
        Game.Run("tap MainMenu OnQuickMatch", "tap MainMenu OnSettingsButton");
        Assert.Contains("Music: MenuMusic", Game.Show());
        Game.Run("tap SettingsScript OnSoundButton", "tap SettingsScript OnVibrateButton");
        Assert.Contains("Music: off", Game.Show());
        Assert.Contains("SoundState: OFF", Game.Show());
        Game.Run("tap SettingsScript OnCreditsButton");
        Assert.Contains("CreditsText", Game.Show());
        Game.Run("tap SettingsScript OnCreditsCrossButton");
        Assert.DoesNotContain("CreditsText", Game.Show());
        // Clearing the log makes the count below see only these taps.
        Game.Log.Clear();
        Game.Run("tap SettingsScript OnRateButton", "tap MainMenu OnFacebookButton", "tap MainMenu OnInstagramButton",
                 "tap MainMenu OnMoreGames", "tap MainMenu OnPrivacyPolicy", "tap MainMenu OnLeaderboardButton");
        var log = Game.Log.ToString();
        // Five of the six taps open a URL; the leaderboard tap opens the leaderboard UI and logs
        // no URL.
        Assert.Equal(5, log.Split("OpenURL:").Length - 1);
        foreach (var e in new[] { "Rateus", "Facebook", "Insta", "MoreGames", "Privacy" })
            Assert.Contains("Analytics: PlayerSelectionMenu:Settings:" + e, log);
        Assert.Contains("Leaderboard UI", log);

        LaunchWithCoins(50, prefs);
        Assert.Contains("Music: off", Game.Show());
        // After relaunching with the same preferences, sound stays off and vibration stays at 0,
        // and one sound tap turns the menu music back on.
        Assert.Equal(0, PreferenceManager.GetVibrationState);
        Game.Run("tap MainMenu OnQuickMatch", "tap MainMenu OnSettingsButton", "tap SettingsScript OnSoundButton");
        Assert.Contains("Music: MenuMusic", Game.Show());
    }
}
