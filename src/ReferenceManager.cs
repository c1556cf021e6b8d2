/*
 * Keeps one persistent set of manager references that other classes reach through the static
 * instance. Awake spawns the canvas prefab once per run, then calls the reset handler, which looks
 * up several managers again with FindObjectOfType. That handler also runs whenever UIManager
 * raises its reset event.
 */
using UnityEngine;

public class ReferenceManager : MonoBehaviour
{
    public static ReferenceManager instance = null;

    [Header("Static Refrences")]
    public UIManager uiManager;
    public ObstaclePool obstaclePool;
    public AdsManager adManager;
    public IAPManager iapManager;
    public CurrencyManager currencyManager;
    public AudioHandler audioHandler;
    public GameCentreManager gameCenter;
    public GameObject canvasPrefab;
    public MissionsScript missionsScript;
    public UtilityRefrences utilityRefrences;
    public RemoteSettingManager remoteSettingsManager;

    /// <summary>
    /// These are static so they outlast destroyed copies. The canvas is spawned once per run, and
    /// only the first OnReset skips ResetGameObjects.
    /// </summary>
    static bool IsSpawningdone;
    static bool isNotFirst;

    void Awake()
    {
        // Only the first instance is registered and kept; a copy from a reloaded scene destroys its
        // whole GameObject, as MonoBehaviourSingletonPersistent does.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);
        if (IsSpawningdone == false)
        {
            IsSpawningdone = true;
            Instantiate(canvasPrefab);
        }
        OnReset();
    }

    void OnEnable()
    {
        UIManager.OnStartClicked += OnGameStartCalled;
        UIManager.OnResetClicked += OnReset;
        UIManager.OnContinueGame += OnContinue;
    }
    /// <summary>
    /// Removes the handlers added in OnEnable; otherwise the static events would keep calling this
    /// component after it is disabled or destroyed.
    /// </summary>
    void OnDisable()
    {
        UIManager.OnStartClicked -= OnGameStartCalled;
        UIManager.OnResetClicked -= OnReset;
        UIManager.OnContinueGame -= OnContinue;
    }

    public void OnGameStartCalled()
    {
    }

    void OnReset()
    {
        // Found again on each reset, so these point to the objects present at that time.
        adManager = FindObjectOfType<AdsManager>();
        gameCenter = FindObjectOfType<GameCentreManager>();
        iapManager = FindObjectOfType<IAPManager>();        
        utilityRefrences = FindObjectOfType<UtilityRefrences>();
        remoteSettingsManager = FindObjectOfType<RemoteSettingManager>();
        if (isNotFirst)
        {
            ResetGameObjects();
        }
        isNotFirst = true;
    }
    void ResetGameObjects()
    {
    }

    void OnContinue()
    {
    }
}
