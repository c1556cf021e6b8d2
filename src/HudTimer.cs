/*
 * Runs the HUD match clock, counting up toward TotalTime or, with InvertTimer set, down toward
 * zero. Start seeds it from the game mode's constant, and Update advances it only while
 * GameplayReferences' isTimerRunning flag is true. Reaching the limit marks the obstacle manager
 * as game over and stops the clock. Counting up opens the game-over screen at once; counting down
 * raises OnGameOver and opens the screen a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudTimer : MonoBehaviour {

	public float TotalTime;
	public bool InvertTimer = false;
	public Text _timerText;
	public float _currentTime;
	public float TotalPlayedTime;
	public Color alertColor,normalColor;
	public Color timerAddColor;
	public ScaleSizeAnim scaleTween;
	
	private AudioSource CountDownSource;

	void Start(){
		
		CountDownSource = GetComponent<AudioSource>();
		// Modes other than Endless and QuickMatch keep the inspector values of _currentTime and
		// TotalTime.
		if(GameManager.instance.CurrentMode == GameManager.GameMode.Endless)
		{
			SetCurrentTimerValue(Constants.TotalTimeForEndlessMatch);	
		}
		else if(GameManager.instance.CurrentMode == GameManager.GameMode.QuickMatch)
		{
			SetCurrentTimerValue(Constants.TotalTimeForQuickMatch);
		}
		TotalPlayedTime = 0;
		_timerText.text = Mathf.Round(_currentTime).ToString();
	}
	
	void Update () {
		if(GameplayReferences.instance.isTimerRunning == true){
			StartTimer();
		}
	}

	
	private void SetCurrentTimerValue(int MaximumTime){
		
		// Counting down starts at the limit and ends at zero, so TotalTime is set only when
		// counting up.
		if(!InvertTimer){
			_currentTime = 0;
			TotalTime = MaximumTime;
		}else{
			_currentTime = MaximumTime;
		}
	}


	private void StartTimer(){
		
		if(!InvertTimer)
		{
			_currentTime += Time.deltaTime;
			TotalPlayedTime += Time.deltaTime;
			if(_currentTime >= 0)
				_timerText.text = Mathf.Round(_currentTime).ToString();
			if(_currentTime >= TotalTime)
				{
					GameplayReferences.instance.obstaclemanager.isGameOver = true;
					GameplayReferences.instance.isTimerRunning = false;
					GameplayReferences.instance.hudmanager.ActivateGameOver();
				}
		}
		else
		{
			_currentTime -= Time.deltaTime;
			TotalPlayedTime += Time.deltaTime;

			
			if(_currentTime >= 0)
				_timerText.text = Mathf.Round(_currentTime).ToString();

			if(_currentTime <= 1.0f)
			{
				CountDownSource.Stop();
			}

			if(_currentTime <= 0)
			{
				GameplayReferences.instance.obstaclemanager.isGameOver = true;
				GameplayReferences.instance.isTimerRunning = false;
				GameplayReferences.instance.obstaclemanager.OnGameOver.Invoke();
				// After the one-second delay SetLooseScreen checks the clock again, so time added
				// through AddTime in that second skips the game-over screen.
				Invoke("SetLooseScreen",1);
			}

			// Below 10 seconds the text turns to the alert colour and the countdown loops until the last second.
			if(_currentTime < 10)
			{
				_timerText.color = alertColor;
				if(PreferenceManager.GetSoundState == 1 && !CountDownSource.isPlaying && GameplayReferences.instance.isTimerRunning == true && _currentTime > 1.0f)
				{
					
					CountDownSource.Play();
				}
			}
			else
			{
				CountDownSource.Stop();
				_timerText.color = normalColor;
			}
		}
	} 
	private void SetLooseScreen(){
		if(_currentTime <= 0)
		{
			
			GameplayReferences.instance.hudmanager.ActivateGameOver();
		}
	}
	public void AddTime(float timeToAdd){
		
		
		// In countdown mode the next frame repaints the text in the alert or normal colour, so
		// this colour shows only until then.
		_timerText.color = timerAddColor;
		if(!GameplayReferences.instance.isTimerRunning)
			GameplayReferences.instance.isTimerRunning = true;
		
		Debug.Log("TimeTo Add"+timeToAdd+"_currentTime"+_currentTime);
		_currentTime += timeToAdd;
		Debug.Log("_currentTime After Adding "+_currentTime);
		scaleTween.playTween();
		
	}
}
