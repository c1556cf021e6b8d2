/*
 * Runs the end-of-match screen. On each enable it picks the Endless or QuickMatch button layout,
 * shows the coin count and both shirt colors, and refreshes the boost button. The outcome methods
 * (OnEndlessModeWin, OnBarCompletionWin, OnWin, OnLose, OnDraw) each set the title image, the time
 * or goal texts and the character animation, and some also start win particles. Boost, Continue
 * and the coin ad all use one rewarded-video placement, and each replaces that placement's
 * listeners before showing the video. Best goals and best time are kept in PreferenceManager and
 * sent to leaderboards 0 and 1 when they improve.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LooseScreen : MonoBehaviour
{
		public AudioClip WinScreenSfx;
		public GameObject DoubleYourWiningText;
		public Image PlayerShirt;
		public Image OponentShirt;
		public Button BoostButon;
		public Text CoinsPlaceHolder;
		public Text TotalCoinsPlaceHolder;
		public GameObject BoostButton;
		public GameObject ContinueButton;
		public GameObject PlaceHolderImage;
		public GameObject PlayerCharacter;
		public GameObject NativeShareImage;
		public GameObject NativeAdParent;
		public Image NativeAdImage;
		public GameObject ScreenShotPanel;

		public Image BestGoalsTitle;
		public Image BestTimeTitle;
		public Text BestTimePlaceHolder;
		public Text TotalTimePlayedPlaceHolder;
		public Text BestGoalsPlaceHolder;
		public Text CurrentGoalsPlaceHolder;

		[Header ("Game Over Popups")]
		public Sprite WinMessage;
		public Sprite LoseMessage;
		public Sprite DrawMessage;
		public Sprite BestGoals;
		public Sprite BestTime;

		public GameObject CoinsPop;
		/// <summary>
		/// Written by OnEndlessModeWin and read by OnNativeAdCloseButton to decide whether Endless
		/// mode replays the win particles.
		/// </summary>
		public bool isScoreGreater;
		public LooseScreenCharacterAnimationsHandler CharAnimHandler;
		bool isPopOn;

		/// <summary>
		/// These preference flags are written on every showing, not only the first. Modes other
		/// than Endless and QuickMatch leave the coin text and the button layout as they were.
		/// </summary>
		void OnEnable ()
		{
				PreferenceManager.IsFirstLaunch = 0;
				ReferenceManager.instance.audioHandler.PlaySingleSoundEffect (WinScreenSfx);
				PreferenceManager.GetTutorialState = 1;
				ScreenShotPanel.SetActive (false);
				if (GameManager.instance.CurrentMode == GameManager.GameMode.Endless) {
						CoinsPlaceHolder.text = GameplayReferences.instance.hudmanager._coinsCounter.ToString ();
						ActivateEndlessMatchLoosePanel ();
				} else if (GameManager.instance.CurrentMode == GameManager.GameMode.QuickMatch) {
						CoinsPlaceHolder.text = GameplayReferences.instance.hudmanager._coinsCounter.ToString ();    
						ActivateQuickMatchLoosePanel ();
				}

				PlayerShirt.color = GameManager.instance.OwnShirtColor;
				OponentShirt.color = GameManager.instance.AwayShirtColor;
				// This has to be reset here because OnBoostWatched disables the button, which
				// limits the boost to one use per showing of the screen.
				BoostButon.interactable = true;
				// when loose screen opes invoke gem call back
				ReferenceManager.instance.uiManager.InvokeGemCallBack ();
		}
		#region Native Panel

		void OnDisable ()
		{
				// Hiding the share image here keeps it from still being visible the next time the
				// screen is enabled.
				if (NativeShareImage.activeSelf) {
						NativeShareImage.SetActive (false);
				}
		}

		private void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						OnBackButton ();
				}
		}

		/// <summary>
		/// In Endless the particles replay only if OnEndlessModeWin has already set isScoreGreater,
		/// so that call has to come first. Every other mode always replays them.
		/// </summary>
		public void OnNativeAdCloseButton ()
		{
				NativeAdParent.gameObject.SetActive (false);
				PlayerCharacter.SetActive (true);
				if (GameManager.instance.CurrentMode == GameManager.GameMode.Endless) {
						if (isScoreGreater) {
								GameplayReferences.instance.gamestatemanager.ActivateWinParticles ();
						}
				} else {
						GameplayReferences.instance.gamestatemanager.ActivateWinParticles ();
				}
				GAManager.instance.DesignEvent ("Tapdaq:CrossPromotion:Close");
		}
		#endregion
		public void ActivateBoostAndContinueButtons ()
		{
				PlaceHolderImage.SetActive (false);
				BoostButton.SetActive (false);
				ContinueButton.SetActive (true);
				DoubleYourWiningText.SetActive (false);
		}

		public void DeactivateBoostAndContinueButtons ()
		{
				ContinueButton.SetActive (false);
				BoostButton.SetActive (true);
				DoubleYourWiningText.SetActive (true);
				PlaceHolderImage.SetActive (true);
		}

		/// <summary>
		/// Sets the same four objects to the same state as DeactivateBoostAndContinueButtons: the
		/// boost offer is shown and Continue is hidden.
		/// </summary>
		public void ActivateQuickMatchLoosePanel ()
		{
				BoostButton.SetActive (true);
				PlaceHolderImage.SetActive (true);
				DoubleYourWiningText.SetActive (true);
				ContinueButton.SetActive (false);
		}

		/// <summary>
		/// Sets the same state as ActivateBoostAndContinueButtons: only the Continue button is
		/// shown.
		/// </summary>
		public void ActivateEndlessMatchLoosePanel ()
		{
				BoostButton.SetActive (false);
				PlaceHolderImage.SetActive (false);
				DoubleYourWiningText.SetActive (false);
				ContinueButton.SetActive (true);
		}

		public void OnEndlessModeWin ()
		{
				// The comparison is strict, so a tie does not count. With a stored best of 12, a
				// result of 12 changes nothing, while 13 is saved and reported to leaderboard 0.
				if (GameplayReferences.instance.hudmanager.GetGoalCounter () > PreferenceManager.GetScore) {
						PreferenceManager.GetScore = GameplayReferences.instance.hudmanager.GetGoalCounter ();
						// leaderboard on higher score in endless mode
						ReferenceManager.instance.gameCenter.ReportLeaderBoardScore (0, PreferenceManager.GetScore);
				}
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
				CurrentGoalsPlaceHolder.text = GameplayReferences.instance.hudmanager.GetGoalCounter ().ToString ();
				BestGoalsPlaceHolder.text = PreferenceManager.GetScore.ToString ();
				BestGoalsTitle.gameObject.SetActive (true);
				BestTimeTitle.gameObject.SetActive (false);
				// The win animation and particles depend on total time, not goals. The int cast
				// drops any fraction, so 90.9 becomes 90 and fails the test, while 91.2 becomes 91
				// and passes.
				int currentTime = (int)GameplayReferences.instance.hudmanager.GetTotalTime ();
				if (currentTime > 90) {
						isScoreGreater = true;
						CharAnimHandler.InvokeWinAnimation ();
						GameplayReferences.instance.gamestatemanager.ActivateWinParticles ();
				} else {
						isScoreGreater = false;
				}
		}

		public void OnBarCompletionWin ()
		{
				// SetNativeSize sizes the image from its current sprite, so it must come after the
				// sprite is assigned. The same order is kept in OnWin, OnLose and OnDraw.
				BestTimeTitle.sprite = BestTime;
				BestTimeTitle.SetNativeSize ();
				CharAnimHandler.InvokeWinAnimation ();
				GameplayReferences.instance.gamestatemanager.ActivateWinParticles ();
				// Lower is better here. The first completion is stored and reported whatever its
				// value. After that, only a strictly smaller time replaces it: with 45 stored, 50
				// is ignored and 40 is saved and reported to leaderboard 1.
				if (PreferenceManager.GetFirstTimeBestTime == 0) {
						PreferenceManager.GetBestTime = (int)GameplayReferences.instance.hudmanager.GetTotalTime ();
						PreferenceManager.GetFirstTimeBestTime = 1;
						ReferenceManager.instance.gameCenter.ReportLeaderBoardScore (1, PreferenceManager.GetBestTime);
				} else {
						int currentTime = (int)GameplayReferences.instance.hudmanager.GetTotalTime ();
						if (currentTime < PreferenceManager.GetBestTime) {
								PreferenceManager.GetBestTime = currentTime;
								ReferenceManager.instance.gameCenter.ReportLeaderBoardScore (1, PreferenceManager.GetBestTime);
						}
				}
				// The "00" format pads to at least two digits, so 7 shows as 07. The best time
				// below uses a plain ToString.
				TotalTimePlayedPlaceHolder.text = GameplayReferences.instance.hudmanager.GetTotalTime ().ToString ("00");
				BestTimePlaceHolder.text = PreferenceManager.GetBestTime.ToString ();
				BestTimeTitle.gameObject.SetActive (true);
				BestGoalsTitle.gameObject.SetActive (false);
		}

		public void OnWin ()
		{
				BestTimeTitle.sprite = WinMessage;
				BestTimeTitle.SetNativeSize ();
				CharAnimHandler.InvokeWinAnimation ();
				GameplayReferences.instance.gamestatemanager.ActivateWinParticles ();
				BestTimeTitle.gameObject.SetActive (true);
				BestGoalsTitle.gameObject.SetActive (false);
				TotalTimePlayedPlaceHolder.text = GameplayReferences.instance.hudmanager.GetTotalTime ().ToString ("00");
				BestTimePlaceHolder.text = PreferenceManager.GetBestTime.ToString ();
		}

		/// <summary>
		/// Plays the lose animation and no particles. gameFlowString is overwritten here, not
		/// appended, so a following PlayAgain reports "Mainmenu:Quickmatch:Lost:Retry".
		/// </summary>
		public void OnLose ()
		{
				BestTimeTitle.sprite = LoseMessage;
				BestTimeTitle.SetNativeSize ();
				CharAnimHandler.InvokeLoseAnimation ();
				BestTimeTitle.gameObject.SetActive (true);
				BestGoalsTitle.gameObject.SetActive (false);
				TotalTimePlayedPlaceHolder.text = GameplayReferences.instance.hudmanager.GetTotalTime ().ToString ("00");
				BestTimePlaceHolder.text = PreferenceManager.GetBestTime.ToString ();

				GAManager.instance.gameFlowString = "Mainmenu:Quickmatch:Lost";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
		}

		public void OnDraw ()
		{
				BestTimeTitle.sprite = DrawMessage;
				BestTimeTitle.SetNativeSize ();
				CharAnimHandler.InvokeDrawAnimation ();
				BestTimeTitle.gameObject.SetActive (true);
				BestGoalsTitle.gameObject.SetActive (false);
				TotalTimePlayedPlaceHolder.text = GameplayReferences.instance.hudmanager.GetTotalTime ().ToString ("00");
				BestTimePlaceHolder.text = PreferenceManager.GetBestTime.ToString ();
		}

		public void OnMissionButton ()
		{
				DeactivateLikePopUP ();
				ReferenceManager.instance.uiManager.ActivatePanel ("Missions");
		}

		public void OnBackButton ()
		{
				ReferenceManager.instance.uiManager.OnBackToMenu ();
		}

		public void OnCoinsIcon ()
		{
				PlayerCharacter.SetActive (false);
				ReferenceManager.instance.uiManager.ActivatePanel ("Store");
		}

		public void ActivateLooseScreenCharacterOnStoreEnd ()
		{
				PlayerCharacter.SetActive (true);
		}

		public void SetGoals (int goals)
		{
		}

		public void PlayAgain ()
		{
				// If there are enough coins, the particles are stopped and the reset runs with
				// isPlayAgain set. If not, the character is hidden and the coins popup is shown.
				// The Retry suffix is appended and reported in both cases.
				if ((PreferenceManager.GetCurrency) >= GameManager.instance.RequiredCurrency ()) {
						GameplayReferences.instance.gamestatemanager.DeactivateWinParticles ();
						GameManager.isPlayAgain = true;
						ReferenceManager.instance.uiManager.OnReset ();
						PreferenceManager.GetGamesPlayed++;
				} else {
						PlayerCharacter.SetActive (false);
						CoinsPop.SetActive (true);
				}
				GAManager.instance.gameFlowString += ":Retry";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
		}

		public void OnWatchAd ()
		{
				// This placement's CallbackEvent is shared with Boost, Continue and MainMenu.
				// Clearing it first means only OnAdWatched fires, and repeated taps cannot stack
				// duplicate handlers.
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners ();
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.AddListener (OnAdWatched);
				ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial (Constants.AdRewardedVideoPlacementIndex);
		}

		public void OnAdWatched ()
		{
				CoinsPop.SetActive (false);
				ReferenceManager.instance.currencyManager.AddToCurrency (Constants.CoinRewardForAds);
				// The amount is written into the Reward panel before the panel is activated.
				ReferenceManager.instance.uiManager.PanelsRerefences ["Reward"].GetComponent<RewardScreen> ().CoinsText.text = Constants.CoinRewardForAds.ToString ();
				ReferenceManager.instance.uiManager.PanelsRerefences ["Reward"].SetActive (true);
		}

		public void OnOkayButton ()
		{
				GameManager.instance.SceneToLoad = "Main";
				// SceneToLoad is assigned before the load is requested. LoadScene switches scenes
				// on the next frame, so the two lines after it still run in this frame.
				SceneManager.LoadScene ("LoadingScene");
				GameManager.isPlayAgain = false;
				ReferenceManager.instance.uiManager.OnReset ();
		}

		public void OnBoostButton ()
		{
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners ();
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.AddListener (OnBoostWatched);
				ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial (Constants.AdRewardedVideoPlacementIndex);
				// The turn removal and the BoostX2 event run on the tap itself, not inside
				// OnBoostWatched.
				GameManager.RemoveOneTurnPlayed ();
				GAManager.instance.gameFlowString += ":BoostX2";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
		}

		public void OnContinue ()
		{
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners ();
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.AddListener (OnContinueWatched);
				ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial (Constants.AdRewardedVideoPlacementIndex);
				GAManager.instance.gameFlowString += ":Continue";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
		}

		public void OnBoostWatched ()
		{
				PlayerCharacter.SetActive (false);
				BoostButon.interactable = false;
				// The reward is twice GameplayReferences.CoinsBooster. For example, 25 credits 50
				// coins and shows "+50".
				int CoinsBoostValue = GameplayReferences.instance.CoinsBooster * 2;
				ReferenceManager.instance.currencyManager.AddToCurrency (CoinsBoostValue);
				ReferenceManager.instance.uiManager.PanelsRerefences ["Reward"].GetComponent<RewardScreen> ().CoinsText.text = "+" + CoinsBoostValue;
				ReferenceManager.instance.uiManager.PanelsRerefences ["Reward"].SetActive (true);
		}

		public void OnContinueWatched ()
		{
				// The buttons return to the boost layout, and then the screen hides itself, which
				// triggers OnDisable. Code after SetActive(false) still runs within this call, so
				// the difficulty reset and ContinueGame still happen.
				PlaceHolderImage.SetActive (true);
				BoostButton.SetActive (true);
				ContinueButton.SetActive (false);
				gameObject.SetActive (false);
				DifficultyManager.share.Reset (false);
				ReferenceManager.instance.uiManager.ContinueGame ();
		}

		public void OnLeaderboardButton ()
		{
		}

		public void OnDailyRewardButton ()
		{
		}

		public void OnLikeButton ()
		{
		}

		public void OnItemStoreButton ()
		{
				DeactivateLikePopUP ();
				ReferenceManager.instance.uiManager.ActivatePanel ("Shop");
		}

		public void OnFacebookButton ()
		{
				DeactivateLikePopUP ();
				Application.OpenURL ("https://www.facebook.com/brivirio/");
		}

		public void OnRateButton ()
		{
				DeactivateLikePopUP ();
				RateUS.AskForRateUs ();
		}

		public void OnInstagramButton ()
		{
				DeactivateLikePopUP ();
				Application.OpenURL ("https://www.instagram.com/brivirio/");
		}


		public void DeactivateLikePopUP ()
		{
				isPopOn = false;
		}
}
