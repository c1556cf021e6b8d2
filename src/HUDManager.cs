/*
 * Runs the in-match HUD: the goal and coin counters, the QuickMatch score bar with its star
 * animations, the timer and pause, and the route to the result screens. While enabled, it listens
 * for finished shots; each result updates the counters, coins, bar or time, and the ball is placed
 * two seconds later. Bar fills go to GameStateManager through OnStar, OnBarCompletion and
 * OnGameOver, which pick the result screen. By-name Invoke drives kick-off, star resets, ball
 * placement and the lose screen, so those methods must keep their names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HUDManager : MonoBehaviour
{
    public HudTimer Timer;
    public string SceneToLoadOnReplay;
    public Text GoalsCounterText;
    public Text CoinsCounterText;
    public GameObject PauseScreen;

    public Animator ScoreBarOneStar;
    public Animator ScoreBarTwoStar;
    public Animator ScoreBarThreeStar;
    public GameObject ScoreBar;
    public Image ScoreBarImage;
    public GameObject hover;
    public MultiplierTweening MultiplierTextTween;
    public GameObject GoalText;
    public GameObject KickOffText;
    public AudioClip KickOffSfx;
    public AudioClip ExtraTimeSfx;

    /// <summary>
    /// Goals this match, reset in Start and passed to the missions check and to obstacle spawning.
    /// </summary>
    public int _goalCounter;
    public int _coinsCounter;
    [Range(0, 1)]
    public float BarValuePerGoal = 0.1f;
    public float MaxBarValue = 1f;
    /// <summary>
    /// Coins paid for the next goal. It grows by one per goal and drops back to 1 on a miss.
    /// </summary>
    public int CoinsMultiplier =  1;

    void Start()
    {
        _goalCounter = 0;
        _coinsCounter = 0;

		// The mode decides whether the score bar shows. Endless hides it, and goals add time
		// instead.
		if(GameManager.instance.CurrentMode == GameManager.GameMode.Endless)
		{
			OnEndlessMode();
		}
		else
		{
			if(GameManager.instance.CurrentMode == GameManager.GameMode.QuickMatch)
			{
				OnQuickMatch();
			}
		}

        // The star bands: below the lose value nothing plays, from lose to draw one star, from
        // draw to win two stars, and from win upward three. Each bool clears after 3 s. Start runs
        // once, so this listener is added only once.
        GameplayReferences.instance.gamestatemanager.OnStar.AddListener((float barValue) =>
        {
            Debug.Log("played two star"+ barValue);
			if (barValue >= GameplayReferences.instance.gamestatemanager.PercentageValueForLose && barValue < GameplayReferences.instance.gamestatemanager.PercentageValueForDraw)
			{
				ScoreBarOneStar.SetBool("OneStar", true);
				ScoreBarTwoStar.SetBool("TwoStar", false);
				ScoreBarThreeStar.SetBool("ThreeStar", false);
				Invoke("ResetOneStarAnimation", 3f);
			}
			else if (barValue >= GameplayReferences.instance.gamestatemanager.PercentageValueForDraw && barValue < GameplayReferences.instance.gamestatemanager.PercentageValueForWin)
			{
                Debug.Log("played two star");
				ScoreBarOneStar.SetBool("OneStar", false);
				ScoreBarTwoStar.SetBool("TwoStar", true);
				ScoreBarThreeStar.SetBool("ThreeStar", false);
				Invoke("ResetTwoStarAnimation", 3f);
			}
			else if (barValue >= GameplayReferences.instance.gamestatemanager.PercentageValueForWin)
			{
				ScoreBarOneStar.SetBool("OneStar", false);
				ScoreBarTwoStar.SetBool("TwoStar", false);
				ScoreBarThreeStar.SetBool("ThreeStar", true);
				Invoke("ResetThreeStarAnimation", 3f);
			}
			
           

        });
    }

    private void OnEnable()
    {
        ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.BgGamePlayMusic);
        

        // Kick-off comes 1.5 s after every enable, including when an endless match continues.
        Invoke("StartGame", 1.5f);
        ReferenceManager.instance.uiManager.hasShownAds = true;
        // Subscribed only while enabled, so a hidden HUD ignores shots.
        GoalDetermine.EventFinishShoot += OnGoalEvent;
    }

    private void OnDisable()
    {
        GoalDetermine.EventFinishShoot -= OnGoalEvent;
    }

    /// <summary>
    /// A goal counts, pays the streak and moves the bar (QuickMatch) or the clock (Endless); a miss
    /// ends the streak. Either way the ball is placed for the next kick.
    /// </summary>
    void OnGoalEvent(bool isGoal, Area area)
    {
        if (isGoal)
        {
            SetGoalCounter();
            UpdateGoalsCounterText();
            SetCoinsCounter(GameplayReferences.instance.Ball.position);
            ShowGoalText();
            GameplayReferences.instance.gamestatemanager.ActivateGoalSuccessParticles();
            GameplayReferences.instance.fireBallHandler.ActivateFireBall();
            // The goal count has already risen, so the missions check sees this goal.
            ReferenceManager.instance.missionsScript.CheckScoreUpdate(_goalCounter);
            if (GameManager.instance.CurrentMode == GameManager.GameMode.QuickMatch)
                UpdateScoreBar();
            else
                AddTime(Constants.TimeToAddPerGaol);
        }
        else
        {
            ResetCoinsMultiplier();
            GameplayReferences.instance.fireBallHandler.DeactivateFireBall();
        }
        Invoke("PlaceBallForNextKick", 2f);
    }

    void PlaceBallForNextKick()
    {
        // hasPlayedAnimation is true only when the tutorial state is 1. Otherwise
        // GetRandomPosition returns its fixed fifth position.
        GameManager.instance.hasPlayedAnimation = PreferenceManager.GetTutorialState == 1;
        GameplayReferences.instance.ballRandomPositionManager.ballEffectAnimation.OnReset();
        GameplayReferences.instance.Ball.position = GameplayReferences.instance.ballRandomPositionManager.GetRandomPosition().position;
        OnNewPosition();
        // The obstacle choice depends on the goal count, and any spawned obstacle has its children
        // reset.
        GameplayReferences.instance.obstaclemanager.SpawnObstacleBasedOnKick(_goalCounter);
        if (GameplayReferences.instance.obstaclemanager.obstacle != null)
            GameplayReferences.instance.obstaclemanager.obstacle.GetComponent<ObstacleScript>().ResetChilds();
    }

    void StartGame()
    {
        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(KickOffSfx);
        KickOffText.SetActive(true);
        GameplayReferences.instance.isTimerRunning = true;
        GameManager.instance.isGameRunning = true;
    }

	private void OnEndlessMode()
	{
		ScoreBar.SetActive(false);
	}

	private void OnQuickMatch()
	{
        ScoreBar.SetActive(true);
	}

    public void OnPauseButton()
    {
        // Time scale 0 also holds back pending Invoke calls until resume.
        Time.timeScale = 0;
        PauseScreen.SetActive(true);
    }

    public void OnResumeButton()
    {
        PauseScreen.SetActive(false);
         Time.timeScale = 1;
    }

    public void OnMainMenuButton()
    {
        ReferenceManager.instance.uiManager.OnBackToMenu();
        // Time scale is restored after the UI call, so leaving while paused doesn't carry a frozen
        // clock over.
        Time.timeScale = 1;
    }

    public void OnRestartButton()
    {
        ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().PlayAgain();
        Time.timeScale = 1;
    }

    public int GetGoalCounter()
    {
        return _goalCounter;
    }
    public void SetGoalCounter()
    {
        _goalCounter += 1;
        ReferenceManager.instance.uiManager.OnScore(true);
    }

    public void ShowGoalText()
    {
        GoalText.SetActive(true);
    }

    public void SetCoinsCounter(Vector3 positionforBall)
    {
        // Streak pay: goals in a row pay 1, 2, then 3 coins, so three straight goals earn 6. The
        // multiplier is raised only after paying.
        _coinsCounter += CoinsMultiplier;
        GameplayReferences.instance.CoinsBooster = _coinsCounter;

        ReferenceManager.instance.currencyManager.AddToCurrency(CoinsMultiplier);

        MultiplierTextTween.PlayTween(CoinsMultiplier,positionforBall);
        CoinsMultiplier++;
   }

    public void ResetCoinsMultiplier()
    {
        CoinsMultiplier = 1;
    }

    public void UpdateGoalsCounterText()
    {
        GoalsCounterText.text = _goalCounter.ToString(); 
    }

    public void UpdateCoinsText()
    {
        CoinsCounterText.text = _coinsCounter.ToString();
    }

    public void UpdateScoreBar()
    {
        // The fill rises by BarValuePerGoal per goal; with 0.1, OnStar sees 0.1, 0.2 and so on.
        // Completion needs the fill to equal MaxBarValue exactly. Then obstacles get their
        // game-over event, and GameStateManager gets its bar completion.
        ScoreBarImage.fillAmount += BarValuePerGoal;
        GameplayReferences.instance.gamestatemanager.OnStar.Invoke(ScoreBarImage.fillAmount);

        if (ScoreBarImage.fillAmount == MaxBarValue)
        {
            GameplayReferences.instance.obstaclemanager.OnGameOver.Invoke();
            GameplayReferences.instance.gamestatemanager.OnBarCompletion.Invoke(ScoreBarImage.fillAmount);
        }
    }
    void ResetOneStarAnimation()
    {
        ScoreBarOneStar.SetBool("OneStar", false);
    }

    void ResetTwoStarAnimation()
    {
        ScoreBarTwoStar.SetBool("TwoStar", false);
    }

    void ResetThreeStarAnimation()
    {
        ScoreBarThreeStar.SetBool("ThreeStar", false);
    }

	public void AddTime(float timeToAdd)
	{
        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ExtraTimeSfx);
        Timer.AddTime(timeToAdd);
	}

	public void ResetTimeText()
	{
        // Shows the timer's current time rounded to a whole number.
        Timer._timerText.text = Mathf.Round(Timer._currentTime).ToString();
	}

    public float GetTotalTime()
    {
        return Timer.TotalPlayedTime;
    }

	public void ActivateGameOver()
	{
		// The result screen comes one second later, through SetLooseScreen.
		Invoke("SetLooseScreen", 1f);
	}

	void SetLooseScreen()
	{ 
        // The result is judged from the bar fill at this moment. Hiding the HUD next also
        // unsubscribes it from shots through OnDisable.
        GameplayReferences.instance.gamestatemanager.OnGameOver.Invoke(ScoreBarImage.fillAmount);
		gameObject.SetActive(false);
	}

    public void OnNewPosition()
    {
        hover.SetActive(true);
    }

    public void OnReplay()
    {
        SceneManager.LoadScene(SceneToLoadOnReplay);
    }

	/// <summary>
	/// These four open the matching result on the LooseScreen panel, which serves every outcome.
	/// </summary>
	public void OnEndlessModeWinScreen()
	{
        ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().OnEndlessModeWin();
	}

	public void OnDraw()
	{
        ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().OnDraw();
	}

	public void OnLose()
	{
        ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().OnLose();
	}

	public void OnWin()
	{
        ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().OnWin();
	}
}
