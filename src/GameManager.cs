/*
 * Keeps match-wide settings and runtime state: the game mode and its coin cost, randomly paired
 * home and away kit colors and textures, a static turn counter and a connectivity flag. Awake
 * registers the first instance as the shared one, starts the connectivity check and initializes
 * analytics. SetColors and SetTextures each draw two different indices from every array, so the
 * two sides never wear the same color or texture. Other code reads the results from the RunTime
 * fields.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first GameManager to run Awake. Later instances do not replace it.
    /// </summary>
    public static GameManager instance = null;
    public string SceneToLoad = string.Empty;
    public GameMode CurrentMode;


    public enum GameMode
    {
        QuickMatch,
        Endless
    }
    public int CurrentGameMultiplier = 1;

    public delegate void FootBallAction(int n);

    /// <summary>
    /// Static, so subscribers hear every unlock whichever instance raises it.
    /// </summary>
    public static event FootBallAction OnFootBallUnlocked;

    public Color[] shortsColor;
    public Color[] ShirtsColor;



    public Texture[] availableSkins;
    public Texture[] availableShirts;

    [Header("RunTime")]
    public Color OwnShortColor;
    public Color OwnShirtColor;
    public Color AwayShirtColor;
    public Color AwayShortColor;
    public Texture ShirtTexture;
    public Texture AwayShirtTexture;
    public Texture SkinTexture;
    public Texture AwaySkinTexture;
    public int OwnSkinTexturIndex;
    public int AwaySkinTextureIndex;
    public int ShirtTextureIndex;
    public int AwayShirtTextureIndex;
    public int ShirtColorIndex;
    public int ShortsColorIndex;

    public bool isGameRunning = false;

    void Awake()
    {
        // Runs on every Awake, including on instances that do not become the shared instance.
        Application.targetFrameRate = 30;
        if (instance == null)
        {
            instance = this;
        }

        // isConnected stays false until the request finishes, so reads made right after Awake see
        // false.
        CheckConnectionStatus();
        GameAnalyticsSDK.GameAnalytics.Initialize();
    }

    public static bool isPlayAgain = false;

    public string currentItemString;

	public int currentShuriken;
	public int currentBodyMesh;

    /// <summary>
    /// Stores the index as a string, sets the ball-state preference to 1, then notifies
    /// subscribers. The null check skips the event when nobody has subscribed.
    /// </summary>
    public void SetCurrentFootBall(int index)
    {
        currentItemString = index.ToString();

        PreferenceManager.GetCurrentBallState = 1;
        if (OnFootBallUnlocked != null)
            OnFootBallUnlocked.Invoke(index);




    }

    /// <summary>
    /// Static, so the count survives across GameManager instances until ResetTurnsPlayed sets it to
    /// zero.
    /// </summary>
    public static int currentTurn;

    public static void ResetTurnsPlayed()
    {
        currentTurn = 0;
    }

    public static void AdOneMoreTurnPlayed()
    {
        currentTurn++;
    }

    public static void RemoveOneTurnPlayed()
    {
        // Nothing here stops the count going below zero, so calls must stay paired with
        // AdOneMoreTurnPlayed.
        currentTurn--;
    }

    public static int currentTurnCount()
    {
        return currentTurn;
    }

    public bool hasUsedContinue = false;

    public void SetColors()
    {
        // shortsColor needs at least two entries: with one the loop cannot exit, and with none
        // indexing fails.
        int shortIndex = Random.Range(0, shortsColor.Length);
        int shortIndex2 = Random.Range(0, shortsColor.Length);

        while (shortIndex == shortIndex2)
        {
            shortIndex2 = Random.Range(0, shortsColor.Length);
        }

        // ShirtsColor has the same two-entry need as shortsColor.
        int shirtIndex = Random.Range(0, ShirtsColor.Length);
        int shirtIndex2 = Random.Range(0, ShirtsColor.Length);

        while (shirtIndex == shirtIndex2)
        {
            shirtIndex2 = Random.Range(0, ShirtsColor.Length);
        }
        // Only the own-side indices are kept. For example, with three colors and an own index of
        // 1, the away index is redrawn until it is 0 or 2, and only the resulting Color is stored.
        ShortsColorIndex = shortIndex;
        OwnShortColor = shortsColor[shortIndex];
        AwayShortColor = shortsColor[shortIndex2];

        ShirtColorIndex = shirtIndex;
        OwnShirtColor = ShirtsColor[shirtIndex];
        AwayShirtColor = ShirtsColor[shirtIndex2];
    }

    /// <summary>
    /// availableSkins and availableShirts each need at least two entries, or the redraw loops never
    /// exit.
    /// </summary>
    public void SetTextures()
    {
        OwnSkinTexturIndex = Random.Range(0, availableSkins.Length);
        AwaySkinTextureIndex = Random.Range(0, availableSkins.Length);

        while (OwnSkinTexturIndex == AwaySkinTextureIndex)
        {
            AwaySkinTextureIndex = Random.Range(0, availableSkins.Length);
        }

        ShirtTextureIndex = Random.Range(0, availableShirts.Length);
        AwayShirtTextureIndex = Random.Range(0, availableShirts.Length);

        while (ShirtTextureIndex == AwayShirtTextureIndex)
        {
            AwayShirtTextureIndex = Random.Range(0, availableShirts.Length);
        }

        ShirtTexture = availableShirts[ShirtTextureIndex];
        SkinTexture = availableSkins[OwnSkinTexturIndex];
        AwaySkinTexture = availableSkins[AwaySkinTextureIndex];
        AwayShirtTexture = availableShirts[AwayShirtTextureIndex];
    }



    public bool isConnected = false;
    public bool hasPlayedAnimation;


    IEnumerator checkInternetConnection()
    {
        WWW www = new WWW("http://connectivity-check.example");
        yield return www;
        if (www.error != null)
        {
            // Writes to the shared instance, not this object, so a check started by a later
            // instance updates the first one.
            instance.isConnected = false;
        }
        else
        {
            instance.isConnected = true;
        }
    }

    public void CheckConnectionStatus()
    {
        StartCoroutine("checkInternetConnection");
    }


    public Texture textureForCrossPromo;

    /// <summary>
    /// Returns the coin cost for CurrentMode. Any value outside the two named modes falls back to
    /// the quick match cost.
    /// </summary>
    public int RequiredCurrency()
    {
        if (CurrentMode == GameMode.Endless)
        {

            return Constants.CoinsRequiredToPlayEndlessMatch;
        }
        else if (CurrentMode == GameMode.QuickMatch)
        {
            return Constants.CoinsRequiredToPlayQuickMatch;
        }
        else
        {
            return Constants.CoinsRequiredToPlayQuickMatch;
        }
    }
}
