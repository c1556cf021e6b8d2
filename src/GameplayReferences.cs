/*
 * A scene-wide hub that other gameplay scripts reach through the static instance. It holds the
 * ball, particle, position, state, HUD and obstacle handlers, plus match flags and the coin total.
 * Awake installs it and keeps it across loads. Start turns on the HUD, rolls for rain, starts the
 * game through the UI manager, and opens the tutorial when its state is 0. The two asset methods
 * switch the playfield off at game over and back on when an endless match continues.
 */
using UnityEngine;

public class GameplayReferences : MonoBehaviour
{
    public  BallFireParticlesHandler fireBallHandler;
    public  BallRandomPositionsManager ballRandomPositionManager;
    public GameStateManager gamestatemanager;
    public HUDManager hudmanager;
    public ObstacleManager obstaclemanager;
	public Transform Ball;
    public bool isScoredGoal;
    public bool isTimerRunning;
    /// <summary>
    /// Mirrors the HUD's match coin total; HUDManager.SetCoinsCounter writes it.
    /// </summary>
    public int CoinsBooster;

    [Header("Gameplay Assets")]
    public GameObject Environment;
    public GameObject BallAssets;
    public GameObject Audience;
    public GameObject Oponents;
    public GameObject CanvasControl;
    public GameObject CanvasDebug;
    public GameObject RainParticle;
    public static GameplayReferences instance;
    void Awake()
    {
        // Each match scene brings its own hub: one kept from an earlier load gives way to it.
        if(instance != null && instance != this)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        hudmanager.gameObject.SetActive(true);
        // Replaces any inspector value with the ObstacleManager on this same object, so that
        // component must live here.
        obstaclemanager = GetComponent<ObstacleManager>();

        SetRandomRainParticle();
        ReferenceManager.instance.uiManager.StartGame();
        if (PreferenceManager.GetTutorialState == 0)
            ReferenceManager.instance.uiManager.EnableTutorial();
    }

    void SetRandomRainParticle()
    {
        // Rolls land from 0 to 99, and only 71 to 99 bring rain, so it shows in about 29% of
        // matches.
        int rainfall = Random.Range(0,100);
        if(rainfall>70)
        {
            RainParticle.SetActive(true);
         
        }
        else
        {
             RainParticle.SetActive(false);
        }
    }
    public void ActivateGamePlayAssetsOnContinue()
    {
        ReferenceManager.instance.audioHandler.PlayMusic(ReferenceManager.instance.audioHandler.BgGamePlayMusic);
        Environment.SetActive(true);
        BallAssets.SetActive(true);
        CanvasControl.SetActive(true);
        CanvasDebug.SetActive(true);
        Audience.SetActive(true);
        Oponents.SetActive(true);
        // Re-enabling the HUD reruns its OnEnable, which resubscribes it to shots and schedules
        // kick-off 1.5 s later.
        GameplayReferences.instance.hudmanager.gameObject.SetActive(true);
        // Continuing an endless match adds the full endless duration to the timer, and the text is
        // refreshed straight away.
        GameplayReferences.instance.hudmanager.AddTime(Constants.TotalTimeForEndlessMatch);
        GameplayReferences.instance.hudmanager.ResetTimeText();

    }

    public void DeactivateGameplayAssestOnGameOver()
    {
        // This flag is cleared before anything is hidden.
        GameManager.instance.isGameRunning = false;

        ReferenceManager.instance.uiManager.DeactivateAllPanel();
        ReferenceManager.instance.audioHandler.StopMusic();

        Environment.SetActive(false);
        BallAssets.SetActive(false);
        CanvasControl.SetActive(false);
        CanvasDebug.SetActive(false);
        Audience.SetActive(false);
        Oponents.SetActive(false);
        RainParticle.SetActive(false); 
    }

}
