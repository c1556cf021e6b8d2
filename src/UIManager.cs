/*
 * Drives the menus and in-game screens. It spawns each panel prefab under the canvas, looks panels
 * up by tag, and switches them as a game starts, scores, ends, continues or resets. Start
 * schedules setup through timed Invoke calls, so panel lookups work only after IntiliazeScreens
 * has run. Static events tell listeners such as ReferenceManager when a game starts, continues or
 * resets. When a round ends, the turn count, game mode and AdsRemoved decide whether an ad shows
 * and which kind. A remote setting, the first-launch state and an app check gate a cross-promotion
 * panel that shows at most once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    [Header("REFERENCES")]
    public Canvas UICanvas;
    public GameObject splash;
    public GameObject AdPanelFull;
    public DailyRewardManager rewardMainMenu;
    public DailyRewardManager rewardLooseScreen;
    public Camera UICamera;
    public Camera CameraRefence;
    public bool isAdCurrency;
    private GameObject currentPanel;
    private GameObject lastPanel;

    private string currentActivePanel;
    public static event GameStartAction OnStartClicked;
    public static event GameResetAction OnResetClicked;
    public static event GameContinueAction OnContinueGame;
    public static event CrossPromotionAction OnAdShown;

    #region Panel Handler

    [Header("SCREENS")]
    public List<GameObject> Panels = new List<GameObject>();
    public Dictionary<string, GameObject> PanelsRerefences = new Dictionary<string, GameObject>();

    #endregion

    [Header("LOOSE SCREEN SETTINGS")]
    public float LooseScreenDelayTime = 2f;
    #region UIEvents
    /// <summary>
    /// Setup is timed: panels are built 1.5 s after Start, and the main menu replaces the splash
    /// 0.5 s later, about 2 s in. The camera copy is kept across scene loads, like this component,
    /// and becomes the world camera of the Canvas on this GameObject.
    /// </summary>
    void Start()
    {
        RemoteSettings.ForceUpdate();
		DontDestroyOnLoad(this);
        GAManager.instance.DesignEvent ("GameLaunch:Splash");
        CameraRefence = Instantiate(UICamera);                
        GetComponent<Canvas>().worldCamera = CameraRefence;
        DontDestroyOnLoad(CameraRefence);
        // Invoke finds the method by its name string, so renaming IntiliazeScreens, SetMainMenu,
        // ShowLooseScreen or any other invoked method breaks the call only at run time.
        Invoke("IntiliazeScreens", 1.5f);
    }

    public int scoreCount;
    private Text scoreText;

    void OnEnable()
    {
        RemoteSettingManager.OnRemoteSettings += GotRemoteSettings;
    }

    void OnDisable()
    {
        RemoteSettingManager.OnRemoteSettings -= GotRemoteSettings;
    }

    void IntiliazeScreens()
    {
        ReferenceManager.instance.uiManager = this;
        Init();
        scoreCount = 0;
        Invoke("SetMainMenu", 0.5f);
    }
    /// <summary>
    /// Each copy is keyed by its tag, so every panel prefab needs a distinct tag, because
    /// Dictionary.Add throws on a repeat. A panel tagged MainMenu that carries a MainMenu component
    /// must exist, since its daily reward is read right after the loop.
    /// </summary>
    void Init()
    {
        foreach (GameObject init in Panels)
        {
            GameObject panelRefernce = Instantiate(init, UICanvas.transform);
            panelRefernce.SetActive(false);
            PanelsRerefences.Add(panelRefernce.tag, panelRefernce);
        }
        rewardMainMenu = PanelsRerefences["MainMenu"].GetComponent<MainMenu>().dailyRewardMainMenu;
    }

    void SetMainMenu()
    {
        ActivatePanel("MainMenu");
        splash.SetActive(false);
    }

    /// <summary>
    /// A positive call adds one to the score and shows the new count in the HUD. A negative call
    /// ends the round: the HUD and menu hide at once, and the lose screen follows after
    /// LooseScreenDelayTime, which is 2 s by default.
    /// </summary>
    public void OnScore(bool isPositive)
    {
        if (isPositive)
        {
            scoreCount++;
            PanelsRerefences["HUD"].GetComponent<HUD>().SetScore(scoreCount);

        }
        else
        {
            DeactivatePanel("HUD");
            DeactivatePanel("MainMenu");
            Invoke("ShowLooseScreen", LooseScreenDelayTime);
        }
    }

    public bool hasShownAds;

    void spawnCrossAdPanel()
    {
        PanelsRerefences["MainMenu"].GetComponent<MainMenu>().ShowSmallCrossPromo();
        // Raised before the panel wakes: on a "Null" address it closes at once and shows the characters again.
        OnAdShown?.Invoke();
        Instantiate(AdPanelFull, UICanvas.transform);

    }

    void GotRemoteSettings()
    {
        print("HH: Inside UIManager" + ReferenceManager.instance.remoteSettingsManager.HasRecievedRemoteSettings);
        Invoke("CheckIfCrossPromoAvailable", 1f);
    }

    /// <summary>
    /// Runs 1 s after remote settings arrive, and every check must pass. The first value of the
    /// first remote setting must equal the text True exactly, with case mattering. IsFirstLaunch
    /// and AdsRemoved must read 0, the app check must return false, and hasShownAds must be unset.
    /// The panel then appears 1.5 s later, 2.5 s after the event, and hasShownAds limits this to
    /// once per UIManager.
    /// </summary>
    void CheckIfCrossPromoAvailable()
    {
        print("HH: LaunchState" + PreferenceManager.IsFirstLaunch);
        print("HH: AdsRemoved" + PreferenceManager.AdsRemoved);
        print("HH: Setting" + ReferenceManager.instance.remoteSettingsManager._RemoteSettings[0].value[0]);
        if (ReferenceManager.instance.remoteSettingsManager._RemoteSettings[0].value[0].Equals("True"))
        {
            if (PreferenceManager.IsFirstLaunch == 0 && PreferenceManager.AdsRemoved == 0)
            {
                if (!AppAvailabilityCheck.CheckIfAppIsAvailable())
                {
                    if (!hasShownAds)
                    {
                        hasShownAds = true;
                        Invoke("spawnCrossAdPanel", 1.5f);
                    }
                }
            }
        }
    }

    public bool wasCharacterActive;

    private Vector3 savedVel;
    public void InvokeGemCallBack()
    {
        Invoke("GetGemCallback", 0.1f);
    }

    public void GetGemCallback()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(0);
    }

    public void OnEarnGem()
    {
        PanelsRerefences["HUD"].GetComponent<HUD>().UpdateGemsText();
    }

    /// <summary>
    /// GameManager.AdOneMoreTurnPlayed runs once for each lost round. In Endless mode it runs a
    /// second time when the round lasted over 90 s and currentTurnCount is not a multiple of
    /// TurnsForAdsShowEndlessMode. ShowAds then reads the count after these calls.
    /// </summary>
    void ShowLooseScreen()
    {
        ActivatePanel("LooseScreen");
        GameManager.AdOneMoreTurnPlayed();

        if (GameManager.instance.CurrentMode == GameManager.GameMode.Endless)
        {
            if(GameplayReferences.instance.hudmanager.GetTotalTime() > 90f && GameManager.currentTurnCount() % Constants.TurnsForAdsShowEndlessMode != 0)
            {
                GameManager.AdOneMoreTurnPlayed();
            }
        }
        ShowAds();

        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().SetGoals(scoreCount);
    }

    /// <summary>
    /// In Endless mode, the ad is scheduled 1 s later and the boost and continue buttons are hidden
    /// only when the count is a multiple of TurnsForAdsShowEndlessMode, is above 1, and ads are not
    /// removed. Every other case shows the buttons; for example, a count of 0 is a multiple of any
    /// constant but fails the above-1 test. QuickMatch applies the same tests with TurnsForAdsShow
    /// but leaves the buttons untouched.
    /// </summary>
    private void ShowAds()
    {
        if (GameManager.instance.CurrentMode == GameManager.GameMode.Endless)
        {
            if (GameManager.currentTurnCount() % Constants.TurnsForAdsShowEndlessMode == 0)
            {
                if (PreferenceManager.AdsRemoved == 0)
                {
                    if (GameManager.currentTurnCount() > 1)
                    {
                        Invoke("selectAdType", 1f);
                        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().DeactivateBoostAndContinueButtons();
                    }
                    else
                    {
                        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().ActivateBoostAndContinueButtons();
                    }
                }
                else
                {
                    PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().ActivateBoostAndContinueButtons();
                }
            }
            else
            {
                PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().ActivateBoostAndContinueButtons();
            }
        }
        else if(GameManager.instance.CurrentMode == GameManager.GameMode.QuickMatch)
        {
            if (GameManager.currentTurnCount() % Constants.TurnsForAdsShow == 0)
            {
                if (PreferenceManager.AdsRemoved == 0)
                {
                    if (GameManager.currentTurnCount() > 1)
                    {
                        Invoke("selectAdType", 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// When lastWasVideo is false, a video interstitial plays. When it is true, a set
    /// lastWasCrossPromo picks the static interstitial, and an unset one picks the native ad.
    /// </summary>
    void selectAdType()
    {
        if (ReferenceManager.instance.adManager.lastWasVideo)
        {
            if (ReferenceManager.instance.adManager.lastWasCrossPromo)
            {
                Debug.Log("HH: Static Ad");
                ReferenceManager.instance.adManager.ShowStaticInterstitial(Constants.AdStaticPlacementIndex);
            }
            else
            {
                Debug.Log("HH: Cross Promo Ad");
                ReferenceManager.instance.adManager.ShowNativeAd(ReferenceManager.instance.adManager.NativeAdPlacement);
            }
        }
        else
        {
            if (!ReferenceManager.instance.adManager.lastWasVideo)
            {
                ReferenceManager.instance.adManager.ShowVideoInterstitial(Constants.AdVideoPlacementIndex);
                Debug.Log("HH: Video Ad");
            }
        }
    }
    #endregion

    #region UIActiveMethods
    /// <summary>
    /// Only turns the tagged panel on; other panels stay as they were, so callers must hide them.
    /// currentActivePanel changes only for the eight listed tags, so activating HUD leaves it at
    /// the previous screen. An unknown tag throws KeyNotFoundException.
    /// </summary>
    public void ActivatePanel(string panelTag)
    {
        PanelsRerefences[panelTag].SetActive(true);

        if (panelTag == "MainMenu")
        {
            currentActivePanel = "MainMenu";
        }
        else if (panelTag == "LooseScreen")
        {
            currentActivePanel = "LooseScreen";
        }
        else if (panelTag == "Missions")
        {
            currentActivePanel = "Missions";
        }
        else if (panelTag == "Settings")
        {
            currentActivePanel = "Settings";
        }
        else if (panelTag == "Shop")
        {
            currentActivePanel = "Shop";
        }
        else if (panelTag == "Store")
        {
            currentActivePanel = "Store";
        }
        else if (panelTag == "Tutorial")
        {
            currentActivePanel = "Tutorial";
        }
        else if (panelTag == "Reward")
        {
            currentActivePanel = "Reward";
        }
    }
    public void DeactivatePanel(string panelTag)
    {
        PanelsRerefences[panelTag].SetActive(false);

    }

    public void DeactivateAllPanel()
    {
        foreach (KeyValuePair<string, GameObject> disablePanel in PanelsRerefences)
        {
            disablePanel.Value.SetActive(false);
        }
    }

    public delegate void CrossPromotionAction();
    #endregion

    #region GameControllers

    public delegate void GameStartAction();

    /// <summary>
    /// Listeners of OnStartClicked run before hasUsedContinue is cleared and before the HUD, GO
    /// text, gameplay music and menu camera change.
    /// </summary>
    public void StartGame()
    {
        if (OnStartClicked != null)
        {
            OnStartClicked();
        }
        GameManager.instance.hasUsedContinue = false;
        ActivatePanel("HUD");
        PanelsRerefences["HUD"].GetComponent<HUD>().goTextScript.TweenInGoText("GO!");
        ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.BgGamePlayMusic);
        ReferenceManager.instance.utilityRefrences.menuCam.gameObject.SetActive(false);
    }

    public void EnableTutorial()
    {
        ActivatePanel("Tutorial");
    }

    public void DisableTutorial()
    {
        DeactivatePanel("Tutorial");
    }

    public void OnBackButton()
    {
        ActivatePanel("MainMenu");
    }

    public delegate void GameContinueAction();

    /// <summary>
    /// After OnContinueGame listeners run, this sets the timer, obstacle manager and GameManager
    /// flags back to a running round, re-enables gameplay assets and shows the HUD.
    /// </summary>
    public void ContinueGame()
    {
        if (OnContinueGame != null)
        {
            OnContinueGame();
        }
        GameplayReferences.instance.isTimerRunning = true;
        GameplayReferences.instance.obstaclemanager.isGameOver = false;
        GameplayReferences.instance.obstaclemanager.isGameStarted = true;
        GameplayReferences.instance.ActivateGamePlayAssetsOnContinue();
        GameManager.instance.isGameRunning = true;
        ActivatePanel("HUD");
    }

    public void OnBackToMenu()
    {
        // SceneManager.LoadScene completes on the next frame, so the panel changes below run
        // before Main is loaded.
        SceneManager.LoadScene("Main");
        PanelsRerefences["MainMenu"].GetComponent<MainMenu>().ResetMenu();
        ReferenceManager.instance.uiManager.DeactivateAllPanel();
        PanelsRerefences["MainMenu"].SetActive(true);

    }

    public delegate void GameResetAction();

    /// <summary>
    /// Listeners of OnResetClicked, such as ReferenceManager, run after the score is cleared and
    /// before the panels are hidden. When GameManager.isPlayAgain is set, the menu's play button is
    /// pressed in code instead of showing the menu.
    /// </summary>
    public void OnReset()
    {
        scoreCount = 0;
        if (OnResetClicked != null)
        {
            OnResetClicked();
        }

        DeactivateAllPanel();
        if (GameManager.isPlayAgain == false)
        {
            ActivatePanel("MainMenu");
        }
        else
        {
            PanelsRerefences["MainMenu"].GetComponent<MainMenu>().OnPlayButton();
        }

        GameManager.instance.CheckConnectionStatus();
    }

    /// <summary>
    /// Waits one frame at a time until Main is loaded, then repeats OnReset's panel steps, without
    /// clearing the score or checking the connection.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Main");

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
        if (OnResetClicked != null)
        {
            OnResetClicked();
        }

        DeactivateAllPanel();
        if (GameManager.isPlayAgain == false)
        {
            ActivatePanel("MainMenu");
        }
        else
        {
            PanelsRerefences["MainMenu"].GetComponent<MainMenu>().OnPlayButton();
        }


    }


    #endregion

    #region BaseFunctions
    public string CurrentActivePanel()
    {
        return currentActivePanel;
    }

    /// <summary>
    /// Shows the lose screen's native ad holder as a side effect and returns its Image for the
    /// caller to fill. OnNativeAdClicked hides the holder and clears the sprite again.
    /// </summary>
    public Image GetNativeAdImage()
    {
        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdParent.gameObject.SetActive(true);
        return PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdImage;
    }

    public void OnNativeAdClicked()
    {
        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdParent.gameObject.SetActive(false);
        PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().NativeAdImage.sprite = null;
    }
    #endregion
}
