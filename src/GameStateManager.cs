/*
 * Turns the score bar's fill into the end of a match. The HUD raises OnStar, OnBarCompletion and
 * OnGameOver with the bar fill. Start wires bar completion to a delayed win sequence, and wires
 * game over to choosing a lose, draw or win screen by mode before tearing down the gameplay
 * assets. The particle helpers toggle the win and goal-success effects for other scripts.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A UnityEvent that carries a score bar fill amount.
/// </summary>
public class GameStateEvent : UnityEvent<float>
{

}

public class GameStateManager : MonoBehaviour
{
    [Range(0.0f, 1.0f)]
    public float PercentageValueForLose;
    [Range(0.0f, 1.0f)]
    public float PercentageValueForDraw;
    [Range(0.0f, 1.0f)]
    public float PercentageValueForWin;

    public GameObject WinScreenParticles;
    public GameObject GoalSuccessParticles;
    public GameStateEvent OnStar = new GameStateEvent();
    public GameStateEvent OnGameOver = new GameStateEvent();
    public GameStateEvent OnBarCompletion = new GameStateEvent();

    public float DelayToShowLoseScreen =2f;
    // Use this for initialization
    void Start()
    {
        WinScreenParticles.SetActive(false);
        GoalSuccessParticles.SetActive(false);

        // Bar completion waits DelayToShowLoseScreen seconds. AfterBarCompletion is invoked by
        // name, so renaming it breaks this.
        OnBarCompletion.AddListener((float barValue) =>
        {
           Invoke("AfterBarCompletion",DelayToShowLoseScreen);
        });
		
        OnGameOver.AddListener((float barValue) =>
        {
			GameplayReferences.instance.obstaclemanager.DeactivateObstacleOnEnd();
			if (GameManager.instance.CurrentMode == GameManager.GameMode.QuickMatch)
			{
				// For example, with lose 0.3 and draw 0.6, a fill of 0.2 loses, 0.45 draws, and
				// 0.6 or more wins and counts a game won. PercentageValueForWin takes no part
				// here; it feeds the HUD's star bands.
				if (barValue < PercentageValueForLose)
				{
					GameplayReferences.instance.hudmanager.OnLose();
				}
				else if (barValue >= PercentageValueForLose && barValue < PercentageValueForDraw)
				{
					GameplayReferences.instance.hudmanager.OnDraw();
				}
				else if (barValue >= PercentageValueForDraw)
				{
					PreferenceManager.GetGamesWon += 1;
					GameplayReferences.instance.hudmanager.OnWin();
				}
			}
			else if (GameManager.instance.CurrentMode == GameManager.GameMode.Endless)
			{
				// Endless matches always end on the endless result screen, whatever the fill.
				GameplayReferences.instance.hudmanager.OnEndlessModeWinScreen();
			}

			ReferenceManager.instance.uiManager.OnScore(false);
			DeactivateGoalSuccessWinParticles();
            GameplayReferences.instance.DeactivateGameplayAssestOnGameOver();

        });
    }

    public void ActivateWinParticles()
    {
        WinScreenParticles.SetActive(true);
    }

    public void DeactivateWinParticles()
    {
        WinScreenParticles.SetActive(false);
    }

    public void ActivateGoalSuccessParticles()
    {
        GoalSuccessParticles.SetActive(true);
        // The goal-success particles switch themselves off after 2.5 s.
        Invoke("DeactivateGoalSuccessWinParticles", 2.5f);
    }

    public void DeactivateGoalSuccessWinParticles()
    {
        GoalSuccessParticles.SetActive(false);
    }

    /// <summary>
    /// This is the full-bar win path: the same teardown as game over, plus a game won counted, the
    /// LooseScreen panel showing its bar-completion win, and the HUD hidden.
    /// </summary>
    private void AfterBarCompletion()
    { 

        DeactivateGoalSuccessWinParticles();
        GameplayReferences.instance.DeactivateGameplayAssestOnGameOver();
        GameplayReferences.instance.obstaclemanager.DeactivateObstacleOnEnd();
        ReferenceManager.instance.uiManager.OnScore(false);
        PreferenceManager.GetGamesWon += 1;
        ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().OnBarCompletionWin();
        GameplayReferences.instance.hudmanager.gameObject.SetActive(false);

    }
}
