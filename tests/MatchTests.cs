/*
 * Covers play inside a match and its end: the entry charge and loading, kick-off timing, goal pay
 * and streaks, the tutorial, the score bar, the endless clock, obstacles and gems. MatchEndTests
 * then covers how quick and endless matches end, best-score and best-time records, pause, restart
 * and leaving. Kicks and swipes come from the Game harness, and timing checks depend on its "wait"
 * command advancing game time. Some tests set HUD fields directly, such as the bar fill or clock,
 * to reach an ending without playing it out.
 */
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
        // Starting a quick match charges 15 of the 50 launch coins.
        Assert.Equal(35, PreferenceManager.GetCurrency);
        var loading = Object.FindObjectOfType<LoadingScene>();
        // The loading screen shows one of its stat lines and has begun filling its bar.
        Assert.Contains(loading.FootballStatsText.text, loading.stats);
        Assert.True(loading.fillerImage.fillAmount > 0);

        Game.Run("wait 0.2");
        Assert.Contains("GoText: GO!", Game.Show());
        Assert.Contains("Music: GamePlayMusic", Game.Show());
        Assert.Contains("Clock: 90", Game.Show());
        // The whistle sounds about 1.5 seconds after "GO!", and two more seconds take the clock
        // from 90 to 88.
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
        // Each quick-match goal fills a tenth of the bar, so ten goals reach 1.
        Assert.Equal(0.1f, Hud.ScoreBarImage.fillAmount, 3);
        Assert.True(Hud.GoalText.activeSelf);
        Assert.True(GameplayReferences.instance.gamestatemanager.GoalSuccessParticles.activeSelf);
        Assert.Null(GameplayReferences.instance.obstaclemanager.obstacle);
        // The tutorial state only advances on the second goal, which also hides the tutorial;
        // obstacles appear only after that.
        Assert.Equal(0, PreferenceManager.GetTutorialState);

        Kick();
        Assert.Equal(1, PreferenceManager.GetTutorialState);
        Assert.False(Game.Panel("Tutorial").activeSelf);
        Game.Run("wait 2");
        Assert.NotNull(GameplayReferences.instance.obstaclemanager.obstacle);
        // A streak pays 1 for the first goal and 2 for the second.
        Assert.Equal(coins + 1 + 2, PreferenceManager.GetCurrency);

        // Aiming far to the side misses, which resets the streak so the next goal pays 1 again.
        Kick(10, 1);
        Assert.Contains("plays Miss", Log);
        Kick();
        Assert.Equal(coins + 1 + 2 + 1, PreferenceManager.GetCurrency);
        // The coin counter holds 4 (1+2+1) at once, but its text updates only after a second.
        Assert.Equal(4, Hud._coinsCounter);
        Game.Run("wait 1");
        Assert.Equal("4", Hud.CoinsCounterText.text);
        Assert.Equal(0.3f, Hud.ScoreBarImage.fillAmount, 3);
        // At 0.3 fill the bar sets its one-star flag.
        Assert.True(Hud.ScoreBarOneStar.GetBool("OneStar"));

        PreferenceManager.GetVibrationState = 1;
        // This aim hits a pole: with vibration on it plays the pole sound and vibrates, and the
        // goal count stays at 3.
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
        // The endless clock's remaining and played time add up to thirty seconds.
        Assert.Equal(30f, timer._currentTime + timer.TotalPlayedTime, 2);
        float before = timer._currentTime;
        Kick();
        // The expected value assumes the kick uses 2.7 seconds of clock before the per-goal bonus
        // is added, checked to one decimal place.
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
        // Extends the line from the ball to a point one unit above the character out to 20 units
        // along z, scaling the offset by 20 over the z distance, so the swipe heads straight at
        // the character.
        var aim = ball + (character.transform.position + new Vector3(0, 1, 0) - ball) * (20f / (character.transform.position.z - ball.z));
        Game.Run($"swipe {aim.x} {aim.y}", "wait 0.7");
        Assert.True(character.isHitByBall);
        Assert.Equal("Die", character.ParentAnimator.lastTrigger);
        Game.Run("wait 1.5");
        Assert.StartsWith("Move", character.ParentAnimator.lastTrigger);

        Game.Run("wait 2");
        // The way to the gem is cleared of the obstacle's characters; a path through it may still end in the goal.
        foreach (var c in manager.obstacle.GetComponentsInChildren<ObstacleHit>()) c.GetComponent<Collider>().size = Vector3.zero;
        var gem = Object.FindObjectOfType<GemController>();
        ball = GameplayReferences.instance.Ball.position;
        aim = ball + (gem.transform.position - ball) * (20f / (gem.transform.position.z - ball.z));
        int coins = PreferenceManager.GetCurrency, goals = Hud.GetGoalCounter();
        Game.Run($"swipe {aim.x} {aim.y}", "wait 4");
        // The gem pays one coin, and any goal the same shot scores adds its own pay on top.
        Assert.Equal(coins + 1 + (Hud.GetGoalCounter() - goals), PreferenceManager.GetCurrency);
        Assert.Contains("GemText: 1", Game.Show());
        // Unity's overloaded equality makes a destroyed object equal null, so this shows the gem
        // was collected and destroyed.
        Assert.True(gem == null);
    }
}

public class MatchEndTests
{
    static HUDManager Hud => GameplayReferences.instance.hudmanager;
    static LooseScreen Result => Game.Panel("LooseScreen").GetComponent<LooseScreen>();
    static void RunOutTheClock() => Game.Run("wait 3");

    [Fact]
    public void QuickMatchEndsAsLoseDrawOrWinByTheBarAndShowsTheResult()
    {
        // A bar fill of 0.2 loses, 0.3 draws and 0.6 wins; only the win raises the games-won
        // count.
        foreach (var (fill, message, won) in new[] { (0.2f, "Lose", 0), (0.3f, "Draw", 0), (0.6f, "Win", 1) })
        {
            Game.StartMatch();
            Game.Kick();
            Hud.ScoreBarImage.fillAmount = fill;
            // Half a second left on the clock, so the three-second wait ends the match.
            Hud.Timer._currentTime = 0.5f;
            RunOutTheClock();
            // Reflection reads the LoseMessage, DrawMessage or WinMessage field and expects that
            // sprite as the result title.
            Assert.Same(typeof(LooseScreen).GetField(message + "Message").GetValue(Result), Result.BestTimeTitle.sprite);
            Assert.Equal(won, PreferenceManager.GetGamesWon);
            // The result screen opens only two seconds after the match ends.
            Assert.False(Game.Panel("LooseScreen").activeSelf);
            Game.Run("wait 2");
            Assert.True(Game.Panel("LooseScreen").activeSelf);
            Assert.Equal("1", Result.CoinsPlaceHolder.text);
            Assert.Equal(GameManager.instance.OwnShirtColor, Result.PlayerShirt.color);
            Assert.Equal(GameManager.instance.AwayShirtColor, Result.OponentShirt.color);
        }
    }

    [Fact]
    public void EndlessStoresAndReportsOnlyABetterBestScore()
    {
        Game.StartMatch("OnEndlessMatch");
        Game.Kick();
        Game.Kick();
        Hud.Timer._currentTime = 0.5f;
        RunOutTheClock();
        Assert.Equal(2, PreferenceManager.GetScore);
        Assert.Contains("Leaderboard endless_best_goals: reported 2", Game.Log.ToString());
        Assert.Equal("2", Result.BestGoalsPlaceHolder.text);

        Game.Launch();
        // A stored best of 5 is higher than the one-goal match below, so it must stay and nothing
        // may be reported.
        PreferenceManager.GetScore = 5;
        Game.Run("wait 3", "popup OK", "tap MainMenu OnEndlessMatch", "tap MainMenu OnPlayButton", "wait 5");
        Game.Kick();
        Hud.Timer._currentTime = 0.5f;
        RunOutTheClock();
        Assert.Equal(5, PreferenceManager.GetScore);
        Assert.DoesNotContain("reported", Game.Log.ToString());
    }

    [Fact]
    public void TenGoalsFillTheBarAndWinAtOnceStoringTheBestTime()
    {
        Game.StartMatch();
        for (int i = 0; i < 10; i++) Game.Kick();
        Assert.Equal(1f, Hud.ScoreBarImage.fillAmount);
        Assert.True(GameplayReferences.instance.obstaclemanager.isGameOver);
        Game.Run("wait 2");
        Assert.Equal(1, PreferenceManager.GetGamesWon);
        // The stored best time is the played time with its fraction dropped.
        int played = (int)Hud.GetTotalTime();
        Assert.Equal(played, PreferenceManager.GetBestTime);
        Assert.Contains("Leaderboard quick_match_best_time: reported " + played, Game.Log.ToString());
        Game.Run("wait 2");
        Assert.True(Game.Panel("LooseScreen").activeSelf);

        // Later completions store the time only when it is lower.
        PreferenceManager.GetBestTime = played - 1;
        Result.OnBarCompletionWin();
        Assert.Equal(played - 1, PreferenceManager.GetBestTime);
        PreferenceManager.GetBestTime = played + 1;
        Result.OnBarCompletionWin();
        Assert.Equal(played, PreferenceManager.GetBestTime);
    }

    [Fact]
    public void PauseStopsTheClockAndResumeRestartAndMainMenuWork()
    {
        Game.StartMatch();
        Game.Run("tap HUDManager OnPauseButton");
        float clock = Hud.Timer._currentTime;
        Assert.Contains("[Pause] (ResumeButton) (RestartButton) (MainMenuButton)", Game.Show());
        Game.Run("wait 3");
        // The clock must not move while paused and must run again after escape resumes.
        Assert.Equal(clock, Hud.Timer._currentTime);
        Game.Run("escape", "wait 1");
        Assert.True(Hud.Timer._currentTime < clock);

        Game.Kick();
        Game.Run("wait 10");
        int played = PreferenceManager.GetGamesPlayed;
        // Restarting counts another game, resets goals to zero and puts the clock back near
        // ninety.
        Game.Run("tap HUDManager OnPauseButton", "tap HUDManager OnRestartButton", "wait 5");
        Assert.Equal(played + 1, PreferenceManager.GetGamesPlayed);
        Assert.Equal(0, Hud.GetGoalCounter());
        Assert.InRange(Hud.Timer._currentTime, 85f, 90f);

        PreferenceManager.GetCurrency = 10;
        Game.Run("tap HUDManager OnPauseButton");
        // With 10 coins, fewer than the 15-coin entry, the pause menu disables Restart.
        Assert.Contains("(RestartButton, disabled)", Game.Show());
        Game.Run("tap HUDManager OnMainMenuButton", "wait 1");
        // Leaving from the paused match must restore normal time scale.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Panel("MainMenu").activeSelf);
    }

    [Fact]
    public void ASecondMatchPlaysAndEndsLikeTheFirst()
    {
        Game.StartMatch();
        var first = GameplayReferences.instance;
        Game.Run("tap HUDManager OnPauseButton", "tap HUDManager OnMainMenuButton", "wait 1",
                 "tap MainMenu OnQuickMatch", "tap MainMenu OnPlayButton", "wait 5");
        // The first match's GameplayReferences is destroyed and the new match has its own
        // instance.
        Assert.True(first == null);
        Assert.NotSame(first, GameplayReferences.instance);
        Game.Kick();
        Assert.Equal(1, Hud.GetGoalCounter());
        Assert.Contains("ScoreText: 1", Game.Show());
        Hud.Timer._currentTime = 0.5f;
        RunOutTheClock();
        Game.Run("wait 2");
        Assert.True(Game.Panel("LooseScreen").activeSelf);
        Assert.Equal("1", Result.CoinsPlaceHolder.text);
    }
}
