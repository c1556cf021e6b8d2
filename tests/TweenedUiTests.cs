/*
 * Drives three tweened UI components—GoTextUi, ScaleSizeAnim and SlidingAnimation—with
 * Engine.Frame, checking their state at frame counts chosen to fall after each tween step ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenedUiTests
{
    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
    /// <summary>
    /// Builds a bare object that has a RectTransform and returns that transform.
    /// </summary>
    static RectTransform Rect(string name) => (RectTransform)new GameObject(name, typeof(RectTransform)).transform;

    [Fact]
    public void TweenedWidgetsReachTheirCompletionSteps()
    {
        Game.Reset();
        var goText = new GameObject("Go", typeof(RectTransform)).AddComponent<GoTextUi>();
        goText.gameObject.AddComponent<Text>();
        goText.GoRectTransform = (RectTransform)goText.transform;
        // The text scales in to 1 over 0.2 seconds, waits 0.5 seconds, then scales out to 0.
        goText.MoveInValue = new Vector2(1, 1); goText.MoveOutValue = new Vector2(0, 0); goText.TweenTime = 0.2f; goText.Delay = 0.5f;
        goText.TweenInGoText("GO!");
        // Eight frames cover the tween in, so the text is set and the scale is 1. Thirty more
        // frames cover the delay and the tween out to 0.
        Frames(8);
        Assert.Equal("GO!", goText.GetComponent<Text>().text);
        Assert.Equal(1f, goText.transform.localScale.x, 3);
        Frames(30);
        Assert.Equal(0f, goText.transform.localScale.x, 3);

        var pulseGo = new GameObject("Pulse", typeof(RectTransform));
        // The object stays inactive until its settings are in place, because enabling it is what
        // starts the pulse.
        pulseGo.SetActive(false);
        var pulse = pulseGo.AddComponent<ScaleSizeAnim>();
        pulse.isAttachedWithTarget = true; pulse.scaleVectorUp = new Vector3(2, 2, 2); pulse.scaleVectorDown = Vector3.one;
        pulse.timeToScale = 0.2f; pulse.shouldDisable = true; pulse.delayForReset = 0.1f;
        pulseGo.SetActive(true);
        // Twelve frames cover scaling up to 2 and the reset delay. With shouldDisable set, the
        // object is expected to have turned itself off.
        Frames(12);
        Assert.Equal(2f, pulseGo.transform.localScale.x, 3);
        Assert.False(pulseGo.activeSelf);

        var slider = new GameObject("Slider").AddComponent<SlidingAnimation>();
        var moving = Rect("Moving");
        var home = Rect("Home");
        home.localPosition = new Vector3(-50, 0, 0);
        // The target slides along X by 50 toward the home position at x = -50 over 0.5 seconds.
        slider.targetObject = moving; slider.targetPosition = home; slider.X_axis = 50; slider.timeToAnimate = 0.5f;
        slider.PlayTween();
        Frames(16);
        // Sixteen frames into the tween, the target is expected to have moved past zero toward its
        // home position.
        Assert.True(moving.localPosition.x < 0f);
    }
}
