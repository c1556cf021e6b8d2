/*
 * Checks the launch flow: a splash screen for about two seconds, then the menu with stats read
 * from preferences, the first-launch notice, analytics, menu music and received remote settings.
 * Relaunching with the same preferences shows the stored stats and no notice.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsSplashThenMenuWithStatsAndAsksForRemoteSettings()
    {
        var prefs = Game.NewPrefs();
        Game.Launch(prefs);
        Assert.Contains("[Splash]", Game.Show());
        Assert.DoesNotContain("[MainMenu]", Game.Show());

        Game.Run("wait 2");
        var menu = Game.Show();
        Assert.DoesNotContain("[Splash]", menu);
        foreach (var line in new[] { "GamesPlayedText: 0", "GamesWonText: 0", "BestTimeText: 0", "BestScoreText: 0", "CoinsText: 50" })
            Assert.Contains(line, menu);
        var log = Game.Log.ToString();
        Assert.Contains("Popup: Important Notice", log);
        Assert.Contains("Analytics: GameLaunch:Splash", log);
        Assert.Contains("plays MenuMusic", log);
        Assert.True(ReferenceManager.instance.remoteSettingsManager.HasRecievedRemoteSettings);
        // The first remote setting's first value reads "True".
        Assert.Equal("True", ReferenceManager.instance.remoteSettingsManager._RemoteSettings[0].value[0]);

        PreferenceManager.GetGamesPlayed = 7;
        PreferenceManager.GetScore = 12;
        Game.Launch(prefs);
        Game.Run("wait 2");
        menu = Game.Show();
        Assert.Contains("GamesPlayedText: 7", menu);
        Assert.Contains("BestScoreText: 12", menu);
        // The notice appears only on a first launch, so the relaunch with the same preferences
        // must not log it.
        Assert.DoesNotContain("Important Notice", Game.Log.ToString());
    }
}
