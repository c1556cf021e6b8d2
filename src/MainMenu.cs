/*
 * Controls the main menu. It shows a home view with saved stats and mode buttons, and mode
 * selection checks coins and sets GameManager.CurrentMode. The player preview is scaled up with
 * LeanTween for customization and back down afterward. ResetMenu and ResetCharacters put the
 * buttons and the preview back to their starting state. OnPlayButton sets the scene to load,
 * deducts the match cost and loads LoadingScene. Most actions also write a path into
 * GAManager.gameFlowString and report it through DesignEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
		public GameObject BuyButton, CoinsPanel, Logo, QuickMatchButton, EndlessButton, GamesPlayed, GamesWon, BestScore, BestTime;
		public Text GamesPlayedText, GamesWonText, BestScoreText, BestTimeext;
		public DailyRewardManager dailyRewardMainMenu;
		public GameObject PlayerCharacter;
		public GameObject OpponentCharacter;
		/// <summary>
		/// Flipped by OnLikeButton and cleared by DeactivateLikePopUP.
		/// </summary>
		bool isPopOn = false;
		public GameObject AdPanel, CharactersPanel, PlayButton;
		public GameObject LeftArrow, RightArrow, PlayerText, OpponentText, VsText, BackButton, SelectButton;
		public GameObject SettingsButton, SettingsPanel, BottomButtonsPanel;
		public GameObject SettingsPanelSettingBtn;
		public Vector3 SettingsMovePosition;
		public Vector3 SetingsInitialPosition;
		public GameObject SkinButton, ShirtButton, ShortButton, HomeButton,CoinsPop;
		/// <summary>
		/// Compared for equality with the games-played count in OnCreateMatch, and only when
		/// useBaseCurrency is false.
		/// </summary>
		public int NumberOfGamesToAllow;
		public bool useBaseCurrency ;
		/// <summary>
		/// Makes the first OnEnable skip the delayed ShowSmallCrossPromo call. Every later enable
		/// schedules it.
		/// </summary>
		private bool isFirstTime = true;

		void Start ()
		{
				ResetMenu ();
		}

		/// <summary>
		/// The stats texts are refreshed on every enable, so returning to this menu shows the
		/// latest saved counters.
		/// </summary>
		void OnEnable ()
		{
				ResetMenu ();
				ResetCharacters ();
				GameManager.instance.SetColors ();
				GameManager.instance.SetTextures ();
				GamesPlayedText.text = PreferenceManager.GetGamesPlayed.ToString ();
				GamesWonText.text = PreferenceManager.GetGamesWon.ToString ();
				BestTimeext.text = PreferenceManager.GetBestTime.ToString ();
				BestScoreText.text = PreferenceManager.GetScore.ToString ();
				ReferenceManager.instance.audioHandler.CheckIfMusicPlaying ();
				// Invoking due to the problem that cross promo is getting loaded on load game
				if (!isFirstTime) {
						// Invoke finds the method by its name string, so renaming
						// ShowSmallCrossPromo would silently stop this call.
						Invoke ("ShowSmallCrossPromo", 1f);
				}
				isFirstTime = false;
		}

		void OnDisable ()
		{
		}

		public void ShowSmallCrossPromo ()
		{
		}

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						OnHomeButton ();
				}
		}

		#region Main MenuAction
		public void ActivateAfterModeSelectionButtons ()
		{
				SettingsButton.SetActive (true);
				HomeButton.SetActive (true);
				PlayButton.SetActive (true);
				CharactersPanel.SetActive (true);
				SelectButton.SetActive (true);
		}

		public void DeactivateAfterModeSelectionButtons ()
		{
				PlayButton.SetActive (false);
				CharactersPanel.SetActive (false);
				SelectButton.SetActive (false);
		}

		public void ActivateGameModeButtons ()
		{
				CoinsPanel.SetActive (true);
				QuickMatchButton.SetActive (true);
				EndlessButton.SetActive (true);
		}

		public void DeactivateGameModeButtons ()
		{
				CoinsPanel.SetActive (false);
				Logo.SetActive (false);
				QuickMatchButton.SetActive (false);
				EndlessButton.SetActive (false);
				GamesPlayed.SetActive (false);
				GamesWon.SetActive (false);
				BestTime.SetActive (false);
				BestScore.SetActive (false);
		}

		public void ResetMenu ()
		{
				SettingsButton.SetActive (false);
				HomeButton.SetActive (false);
				SelectButton.SetActive (false);
				// After-mode controls are hidden before the mode buttons are shown, so the menu
				// ends in the mode-choice view with stats and logo visible.
				DeactivateAfterModeSelectionButtons ();
				ActivateGameModeButtons ();
				BestTime.SetActive (true);
				BestScore.SetActive (true);
				GamesPlayed.SetActive (true);
				GamesWon.SetActive (true);
				Logo.SetActive (true);
		}

		public void OnCreateMatch ()
		{
				// When useBaseCurrency is false, coins are checked only when games played equals
				// NumberOfGamesToAllow exactly. With a limit of 3, a count of 2 or 4 skips the
				// check and 3 applies it. When useBaseCurrency is true, the check always applies.
				// The unchecked path hides only GamesPlayed and GamesWon and leaves BestTime and
				// BestScore showing.
				if (!useBaseCurrency) {
						if (PreferenceManager.GetGamesPlayed == NumberOfGamesToAllow) {
								if ((PreferenceManager.GetCurrency) >= GameManager.instance.RequiredCurrency ()) {           
										GamesPlayed.SetActive (false);
										GamesWon.SetActive (false);
										BestTime.SetActive (false);
										BestScore.SetActive (false);
										ActivateGameModeButtons ();
								} else {
										CoinsPop.SetActive (true);
								}
						} else {
								GamesPlayed.SetActive (false);
								GamesWon.SetActive (false);
								ActivateGameModeButtons ();
						}
				} else {
						if ((PreferenceManager.GetCurrency) >= GameManager.instance.RequiredCurrency ()) {           
								GamesPlayed.SetActive (false);
								GamesWon.SetActive (false);
								BestTime.SetActive (false);
								BestScore.SetActive (false);
								ActivateGameModeButtons ();
						} else {
								CoinsPop.SetActive (true);
						}
				}
		}

		public void OnQuickMatch ()
		{
				GAManager.instance.gameFlowString = "Mainmenu:Quickmatch";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
				// The gate uses a per-mode constant, while OnPlayButton deducts
				// GameManager.RequiredCurrency(). Only quick match increments the games-played
				// count here. Turn counting is reset whether or not the coin check passes.
				if ((PreferenceManager.GetCurrency) >= Constants.CoinsRequiredToPlayQuickMatch) {
						ResetCharacters ();
						DeactivateGameModeButtons ();
						PlayerCharacter.SetActive (true);
						OpponentCharacter.SetActive (true);
						ActivateAfterModeSelectionButtons ();
						GameManager.instance.CurrentMode = GameManager.GameMode.QuickMatch;
						PreferenceManager.GetGamesPlayed++;
				} else {
						CoinsPop.SetActive (true);
				}
				GameManager.ResetTurnsPlayed ();
		}

		public void OnEndlessMatch ()
		{
				GAManager.instance.gameFlowString = "Mainmenu:Endless";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
				if ((PreferenceManager.GetCurrency) >= Constants.CoinsRequiredToPlayEndlessMatch) {
						ResetCharacters ();
						DeactivateGameModeButtons ();
						PlayerCharacter.SetActive (true);
						OpponentCharacter.SetActive (true);
						ActivateAfterModeSelectionButtons ();
						// CurrentMode is read later by OnPlayButton, OnSelectButton and
						// LooseScreen to choose their strings and layouts.
						GameManager.instance.CurrentMode = GameManager.GameMode.Endless;
				} else {
						CoinsPop.SetActive (true);
				}
				GameManager.ResetTurnsPlayed ();
		}

		public void OnPlayButton ()
		{
				if (GameManager.instance.CurrentMode == GameManager.GameMode.Endless) {
						GAManager.instance.gameFlowString = "Mainmenu:Endless:Play";
				} else {
						GAManager.instance.gameFlowString = "Mainmenu:Quickmatch:Play";
				}
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
				GameManager.instance.SceneToLoad = "ShootScene";
				SceneManager.LoadScene ("LoadingScene");
				// LoadScene completes on the next frame, so the deduction and the panel shutdown
				// both still run before the scene changes.
				ReferenceManager.instance.currencyManager.RemoveFromCurrency (GameManager.instance.RequiredCurrency ());
				ReferenceManager.instance.uiManager.DeactivateAllPanel ();
		}

		public void OnHomeButton ()
		{
				// Escape also comes here. While the shop screen is active, only the no-coins popup
				// is closed.
				if (CoinsPop.GetComponent<NoCoinsScreen> ().isNoCoinsScreenActive) {
						CoinsPop.SetActive (false);
				}
				if (!ReferenceManager.instance.uiManager.PanelsRerefences ["Shop"].GetComponent<Shop> ().isShopScreenActive) {
						// Leaving settings returns to the character-selection view. In any other
						// state, the whole menu is reset.
						if (SettingsPanel.activeSelf == true) {
								SettingsPanel.GetComponent<SettingsScript> ().CreditsPanel.SetActive (false);
								ResetCharacters ();
								ActivateAfterModeSelectionButtons ();
								SettingsPanel.SetActive (false);
						} else {
								ResetMenu ();
						}
						BottomButtonsPanel.SetActive (true);
				}
		}

		public void OnWatchAd ()
		{
				// Same shared-placement pattern as LooseScreen: the listeners are cleared first so
				// only this OnAdWatched receives the reward callback.
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners ();
				ReferenceManager.instance.adManager.AdPlacements [Constants.AdRewardedVideoPlacementIndex].CallbackEvent.AddListener (OnAdWatched);
				ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial (Constants.AdRewardedVideoPlacementIndex);
		}

		public void OnAdWatched ()
		{
				CoinsPop.SetActive (false);
				ReferenceManager.instance.currencyManager.AddToCurrency (Constants.CoinRewardForAds);
				ReferenceManager.instance.uiManager.PanelsRerefences ["Reward"].GetComponent<RewardScreen> ().CoinsText.text = "+" + Constants.CoinRewardForAds;
				ReferenceManager.instance.uiManager.PanelsRerefences ["Reward"].SetActive (true);
		}

		public void OnSelectButton ()
		{
				if (GameManager.instance.CurrentMode == GameManager.GameMode.Endless) {
						GAManager.instance.gameFlowString = "Mainmenu:Endless:Select";
				} else {
						GAManager.instance.gameFlowString = "Mainmenu:Quickmatch:Select";
				}
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
				SettingsPanelSettingBtn.SetActive (false);
				HomeButton.SetActive (false);
				SettingsButton.SetActive (false);
				SelectButton.SetActive (false);
				PlayerText.SetActive (false);
				OpponentText.SetActive (false);
				VsText.SetActive (false);
				OpponentCharacter.SetActive (false);
				BuyButton.SetActive (false);
				// The customization arrows and buttons appear only when the scale-up tween
				// finishes, through OnComplete after 0.5 s.
				ScaleUpPlayerCharacter ();
		}

		public void OnBackButton ()
		{
				SettingsPanelSettingBtn.SetActive (false);
				BackButton.SetActive (false);
				HomeButton.SetActive (true);
				SettingsButton.SetActive (true);
				LeftArrow.SetActive (false);
				RightArrow.SetActive (false);
				SkinButton.SetActive (false);
				ShirtButton.SetActive (false);
				ShortButton.SetActive (false);
				// The customization controls are hidden right away. The versus elements return
				// only when the scale-down tween ends and calls DownComplete.
				ScaleDownPlayerCharacter ();
		}

		//Scaling down player
		void ScaleDownPlayerCharacter ()
		{
				LeanTween.scale (PlayerCharacter, new Vector3 (333, 333, 333), .5f).setOnComplete (DownComplete);
				LeanTween.moveLocal (PlayerCharacter, new Vector3 (-445, 100, -300), .5f);
		}

		public void ResetCharacters ()
		{
				LeftArrow.SetActive (false);
				RightArrow.SetActive (false);
				SkinButton.SetActive (false);
				ShirtButton.SetActive (false);
				ShortButton.SetActive (false);
				BackButton.SetActive (false);
				// These are the same scale and position that ScaleDownPlayerCharacter tweens to.
				// Calling DownComplete directly gives the collapsed preview at once, without
				// waiting for a tween.
				PlayerCharacter.transform.localScale = new Vector3 (333f, 333f, 333f);
				PlayerCharacter.transform.localPosition = new Vector3 (-445, 100, -300);
				DownComplete ();
		}

		void DownComplete ()
		{
				PlayerText.SetActive (true);
				OpponentText.SetActive (true);
				VsText.SetActive (true);
				OpponentCharacter.SetActive (true);
				SelectButton.SetActive (true);
				BuyButton.SetActive (true);
		}

		void ScaleUpPlayerCharacter ()
		{
				LeanTween.scale (PlayerCharacter, new Vector3 (550, 550, 550), .5f).setOnComplete (OnComplete);
				LeanTween.moveLocal (PlayerCharacter, new Vector3 (250, 100, -300), .5f);
		}

		void OnComplete ()
		{
				LeftArrow.SetActive (true);
				RightArrow.SetActive (true);
				BackButton.SetActive (true);
				SkinButton.SetActive (true);
				ShirtButton.SetActive (true);
				ShortButton.SetActive (true);
		}
		#endregion
		#region settings

		public void OnMoreGames ()
		{
				GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:MoreGames";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
		}

		public void OnPrivacyPolicy ()
		{
				Application.OpenURL ("http://brivirio.example/privacy-policy/");
				GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:Privacy";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
		}

		public void OnSettingsButtonClick ()
		{
		}

		public void OnSettingsButton ()
		{
				// The character-selection controls, the settings button and the bottom bar are
				// hidden while the settings panel is open. OnHomeButton reverses this.
				DeactivateAfterModeSelectionButtons ();
				SettingsButton.SetActive (false);
				SettingsPanelSettingBtn.SetActive (true);
				BottomButtonsPanel.SetActive (false);
				SettingsPanel.SetActive (true);
		}

		void OnSettingsComplete ()
		{
				SettingsPanel.SetActive (true);
		}

		#endregion
		#region Coins And Mission

		public void OnCoinsIcon ()
		{
				PlayerCharacter.SetActive (false);
				// Both preview characters are hidden before the Store panel opens over them.
				OpponentCharacter.SetActive (false);
				ReferenceManager.instance.uiManager.ActivatePanel ("Store");
		}

		public void OnMissionButton ()
		{
				PlayerCharacter.SetActive (false);
				OpponentCharacter.SetActive (false);
				// Opens the panel registered under "Shop" in the UI manager.
				ReferenceManager.instance.uiManager.ActivatePanel ("Shop");
				GAManager.instance.gameFlowString = "Mainmenu:Ball:Click";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
		}

		#endregion
		#region Settings bar options

		public void OnLeaderboardButton ()
		{
				ReferenceManager.instance.gameCenter.ShowLeaderBoardUI ();
		}

		public void OnDailyRewardButton ()
		{
		}

		public void OnLikeButton ()
		{
				// Each call flips isPopOn. The second call clears it through DeactivateLikePopUP.
				if (!isPopOn) {
						isPopOn = true;
				} else {		
						DeactivateLikePopUP ();
				}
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
				GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:Facebook";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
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
				GAManager.instance.gameFlowString = "PlayerSelectionMenu:Settings:Insta";
				GAManager.instance.DesignEvent (GAManager.instance.gameFlowString);
		}

		public void DeactivateLikePopUP ()
		{
				isPopOn = false;
		}
}
#endregion
