using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    static HUDManager Hud => GameplayReferences.instance.hudmanager;
    static string Log => Game.Log.ToString();
    static void Kick(float x = 0, float y = 1) => Game.Kick(x, y);

    [Fact]
    public void PlayChargesLoadsTheMatchAndKicksOff()
    {
        Game.Launch();
        Game.Run("wait 3", "tap MainMenu OnQuickMatch", "tap MainMenu OnPlayButton", "wait 0.2");
        Assert.Equal(35, PreferenceManager.GetCurrency);
        var loading = Object.FindObjectOfType<LoadingScene>();
        Assert.Contains(loading.FootballStatsText.text, loading.stats);
        Assert.True(loading.fillerImage.fillAmount > 0);

        Game.Run("wait 0.2");
        Assert.Contains("GoText: GO!", Game.Show());
        Assert.Contains("Music: GamePlayMusic", Game.Show());
        Assert.Contains("Clock: 90", Game.Show());
        Assert.DoesNotContain("KickOffWhistle", Log);
        Game.Run("wait 1.5");
        Assert.Contains("KickOffWhistle", Log);
        Game.Run("wait 2");
        Assert.Contains("Clock: 88", Game.Show());
    }

    [Fact]
    public void TutorialGoalsStreakPayAndTheScoreBar()
    {
        Game.StartMatch();
        Assert.True(Game.Panel("Tutorial").activeSelf);
        int coins = PreferenceManager.GetCurrency;
        Kick();
        Assert.Equal(1, Hud.GetGoalCounter());
        Assert.Contains("ScoreText: 1", Game.Show());
        Assert.Equal(0.1f, Hud.ScoreBarImage.fillAmount, 3);
        Assert.True(Hud.GoalText.activeSelf);
        Assert.True(GameplayReferences.instance.gamestatemanager.GoalSuccessParticles.activeSelf);
        Assert.Null(GameplayReferences.instance.obstaclemanager.obstacle);
        Assert.Equal(0, PreferenceManager.GetTutorialState);

        Kick();
        Assert.Equal(1, PreferenceManager.GetTutorialState);
        Assert.False(Game.Panel("Tutorial").activeSelf);
        Game.Run("wait 2");
        Assert.NotNull(GameplayReferences.instance.obstaclemanager.obstacle);
        Assert.Equal(coins + 1 + 2, PreferenceManager.GetCurrency);

        Kick(10, 1);
        Assert.Contains("plays Miss", Log);
        Kick();
        Assert.Equal(coins + 1 + 2 + 1, PreferenceManager.GetCurrency);
        Assert.Equal(4, Hud._coinsCounter);
        Assert.Equal(0.3f, Hud.ScoreBarImage.fillAmount, 3);
        Assert.True(Hud.ScoreBarOneStar.GetBool("OneStar"));

        PreferenceManager.GetVibrationState = 1;
        Kick(3.66f, 1);
        Assert.Contains("plays PoleHit", Log);
        Assert.Contains("Vibrate: Medium", Log);
        Assert.Equal(3, Hud.GetGoalCounter());
    }

    [Fact]
    public void EndlessClockCountsDownFromThirtyAndGainsTimePerGoal()
    {
        Game.StartMatch("OnEndlessMatch");
        var timer = Hud.Timer;
        Assert.Equal(30f, timer._currentTime + timer.TotalPlayedTime, 2);
        float before = timer._currentTime;
        Kick();
        Assert.Equal(before - 2.7f + Constants.TimeToAddPerGaol, timer._currentTime, 1);
        Assert.False(Hud.ScoreBar.activeSelf);
    }

    [Fact]
    public void ObstacleHitReactsAndWalksAgainAndGemsPayACoin()
    {
        Game.Launch();
        PreferenceManager.GetTutorialState = 1;
        Game.Run("wait 3", "popup OK", "tap MainMenu OnQuickMatch", "tap MainMenu OnPlayButton", "wait 5");
        Game.Kick(10, 1, false);
        Game.Run("wait 2");
        var manager = GameplayReferences.instance.obstaclemanager;
        var obstacle = manager.obstacle;
        Assert.NotNull(obstacle);
        obstacle.GetComponent<ObstacleScript>().CanMove = true;
        var character = obstacle.GetComponentInChildren<ObstacleHit>();
        var ball = GameplayReferences.instance.Ball.position;
        var aim = ball + (character.transform.position + new Vector3(0, 1, 0) - ball) * (20f / (character.transform.position.z - ball.z));
        Game.Run($"swipe {aim.x} {aim.y}", "wait 0.7");
        Assert.True(character.isHitByBall);
        Assert.Equal("Die", character.ParentAnimator.lastTrigger);
        Game.Run("wait 1.5");
        Assert.StartsWith("Move", character.ParentAnimator.lastTrigger);

        Game.Run("wait 2");
        var gem = Object.FindObjectOfType<GemController>();
        ball = GameplayReferences.instance.Ball.position;
        aim = ball + (gem.transform.position - ball) * (20f / (gem.transform.position.z - ball.z));
        int coins = PreferenceManager.GetCurrency;
        Game.Run($"swipe {aim.x} {aim.y}", "wait 4");
        Assert.Equal(coins + 1, PreferenceManager.GetCurrency);
        Assert.Contains("GemText: 1", Game.Show());
        Assert.True(gem == null);
    }
}
