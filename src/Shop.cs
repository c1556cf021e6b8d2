/*
 * Runs the ball shop screen. It shows prices and counts unlocked balls. It sells either the
 * selected ball or a random locked one for coins, and grants coins after a rewarded ad. Purchases
 * go through footBallShopHandler.Balls, whose ShopItem tiles persist the unlock and the current
 * selection; then the shared currency manager is charged and the random-buy button and the
 * unlocked counter are refreshed. After each purchase the new unlocked count is passed to the
 * missions script. Back navigation, including Escape, goes through OnBackButton, which gives way
 * to the Store and character screens.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UI;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it mirrors whether this panel is active.
    /// </summary>
    public bool isShopScreenActive;

    public RectTransform contentPanel;
    public ScrollRect Scroller;
    public FootballsShopHandler footBallShopHandler;

    public AudioSource footballSource;

    public AudioClip ItemUnlockedSfx;
    

    public GameObject BuyRandomButton;
    public GameObject WatchVideoButton;
    public Text totalUnlockedItemsText;
    public Text DirectBuyCurrencyText;
    public Text RandomBuyCurrencyText;
    public Text WatchAdCurrencyText;

    /// <summary>
    /// Both counters are recomputed from zero by CheckTotalBallsUnlock and shown as unlocked/total.
    /// </summary>
    private int totalUnlockedItems = 0;
    private int totalItems = 0;
 
    /// <summary>
    /// Cached in Start from the MainMenu panel; OnBackButton relies on it for the character-screen
    /// path.
    /// </summary>
    private MainMenu menu;

    void Start()
    {
        menu = ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>();


        // The ad reward gets a leading equals sign, while the two prices are shown as bare
        // numbers.
        WatchAdCurrencyText.text = "=" + Constants.CoinRewardForAds;
        DirectBuyCurrencyText.text = Constants.CoinPriceForDirectBuy.ToString();
        RandomBuyCurrencyText.text = Constants.CoinPriceForRandomBuy.ToString();

        // Unity calls Start after the first OnEnable, so the random button state is first set here
        // and the counter is computed a second time.
        checkRandomButtonState();
        CheckTotalBallsUnlock();
        
    }

    void OnEnable()
    {
        // A normalized vertical position of 1 is the top of the scroll view, so the list opens at
        // its first row each time.
        Scroller.verticalNormalizedPosition = 1;
        isShopScreenActive = true;
       
        CheckTotalBallsUnlock();
        
    }
    void OnDisable()
    {
        isShopScreenActive = false;
    }

    void Update()
    {
        // On Android the hardware back key arrives as Escape, so it takes the same path as the
        // on-screen back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }
    }


    void SetTileUnlocked(int tileIndex)
    {
        // Only swaps the tile's sprite; nothing is persisted or counted here.
        footBallShopHandler.Balls[tileIndex].StateImage.sprite = footBallShopHandler.UnlockedSprite;
    }



    public void OnCoinsIcon()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }


    public void OnBackButton()
    {
        // Back does nothing while the Store panel reports itself active, so it only acts once the
        // Store is closed.
        if (!ReferenceManager.instance.uiManager.PanelsRerefences["Store"].GetComponent<Store>().isStoreScreenActive)
        {
            // When the character screen is showing, the main menu buttons and both characters are
            // restored and this panel hides itself directly instead of going through
            // DeactivatePanel.
            if (menu.CharactersPanel.GetComponent<DisplayCharactersHandler>().isCheracterScreenActive)
            {
                menu.ResetCharacters();
                ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().HomeButton.SetActive(true);
                ReferenceManager.instance.uiManager.PanelsRerefences["MainMenu"].GetComponent<MainMenu>().SettingsButton.SetActive(true);
                menu.PlayerCharacter.SetActive(true);
                menu.OpponentCharacter.SetActive(true);
                this.gameObject.SetActive(false);
            }
            else
            {
                UnityEngine.Debug.Log("backed");
                ReferenceManager.instance.uiManager.DeactivatePanel("Shop");
            }
            
        }
    }

    public void OnBuyRandom(GameObject notEnoughMessage)
    {

        GAManager.instance.gameFlowString ="Mainmenu:Ball:BuyRandom";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
        // The balance must be at least the random price; otherwise only the passed-in not-enough
        // message is shown and nothing is charged.
        if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Constants.CoinPriceForRandomBuy)
        {
           
            // Draws indices in [0, Count) until one whose isUnlocked is not 1 comes up;
            // checkRandomButtonState makes the button non-interactable once no locked ball
            // remains.
            int randomNumber = UnityEngine.Random.Range(0, footBallShopHandler.Balls.Count);
            while(footBallShopHandler.Balls[randomNumber].isUnlocked == 1)
            {

                randomNumber = UnityEngine.Random.Range(0, footBallShopHandler.Balls.Count);
            }
          
            
            // The ball is unlocked, selected and scrolled into view before the charge, so the
            // button state and counter computed afterwards already include it.
            footBallShopHandler.Balls[randomNumber].unlockThisItem();
            SetScrollerPosition(footBallShopHandler.Balls[randomNumber].GetComponent<RectTransform>());
            footBallShopHandler.Balls[randomNumber].SetThisAsCurrent();
            ReferenceManager.instance.audioHandler.PlaySoundEffect(footballSource,ItemUnlockedSfx);
            ReferenceManager.instance.currencyManager.RemoveFromCurrency(Constants.CoinPriceForRandomBuy);
            checkRandomButtonState();
            CheckTotalBallsUnlock();
            // Passes the freshly counted total, so CheckTotalBallsUnlock has to run before this
            // call.
            ReferenceManager.instance.missionsScript.CheckShurikenUnlockUpdate(totalUnlockedItems);
           
        }
        else
        {
            notEnoughMessage.SetActive(true);

        }
        
    }

    public void OnDirectBuy(GameObject notEnoughMessage)
    {
        

        GAManager.instance.gameFlowString = "Mainmenu:Ball:Buy";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
        if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Constants.CoinPriceForDirectBuy)
        {

             // Buys the tile last chosen through the handler's currentIndex, which
             // ShopItem.OnSelection updates; the direct-buy button is only shown for a locked
             // selection.
             footBallShopHandler.Balls[footBallShopHandler.currentIndex].unlockThisItem();
            footBallShopHandler.Balls[footBallShopHandler.currentIndex].SetThisAsCurrent();
            ReferenceManager.instance.audioHandler.PlaySoundEffect(footballSource, ItemUnlockedSfx);
            ReferenceManager.instance.currencyManager.RemoveFromCurrency(Constants.CoinPriceForDirectBuy);
            checkRandomButtonState();
            CheckTotalBallsUnlock();
            ReferenceManager.instance.missionsScript.CheckShurikenUnlockUpdate(totalUnlockedItems);
            
        }
        else
        {
            notEnoughMessage.SetActive(true);
        }
    }

    public Vector2 GetSnapToPositionToBringChildIntoView(ScrollRect instance, RectTransform child)
    {
        // Keeps the content's x and sets its y to the negated sum of the viewport's and the
        // child's local y; for example, a viewport y of 0 and a child y of -300 give a content y
        // of 300, lifting the child up to the viewport's origin.
        Vector2 viewportLocalPosition = instance.viewport.localPosition;
        Vector2 childLocalPosition = child.localPosition;
        return new Vector2(instance.content.localPosition.x, 0 - (viewportLocalPosition.y + childLocalPosition.y));
    }


    void SetScrollerPosition(RectTransform child)
    {
        Scroller.content.localPosition = GetSnapToPositionToBringChildIntoView(Scroller, child);
    }

    public void ScrollReposition(RectTransform obj)
    {
        // Expresses the item's position in the scroller's local space, so the half-height tests
        // below compare against the scroller's centre.
        Vector2 pos = Scroller.transform.InverseTransformPoint(obj.transform.position);

        float height = Scroller.GetComponent<RectTransform>().rect.height;
        float objHeight = obj.rect.height;


        // An item above the top edge (for example pos.y 450 with a height of 800) moves the
        // content down by one item height; the test below mirrors this for the bottom edge.
        if (pos.y > height / 2f)
        {
            contentPanel.localPosition = new Vector2(contentPanel.localPosition.x, contentPanel.localPosition.y - objHeight);
        }

        //Down
        if (pos.y < -height / 2f)
        {
            contentPanel.localPosition = new Vector2(contentPanel.localPosition.x, contentPanel.localPosition.y + objHeight);
        }
    }


   
    
    public void RepositionScroller(int indexNumber)
    {
        UnityEngine.Debug.Log(indexNumber + " number");
        // Integer division groups indices into rows of eight. Index 20 gives 2 and position 0.5.
        // Indices 0 to 15 give 0 or 1 and the top. An index of 40 or more gives 5, which matches
        // no branch and leaves the scroll position unchanged.
        int newNumber = (indexNumber) / 8;
        if (newNumber <= 1)
        {
            Scroller.verticalNormalizedPosition = 1;
        }
        else if (newNumber > 1 && newNumber <= 2)
        {
            Scroller.verticalNormalizedPosition = 0.5f;
        }
        else if (newNumber > 2 && newNumber <= 3)
        {
            Scroller.verticalNormalizedPosition = 0.25f;
        }
        else if (newNumber > 3 && newNumber <= 4)
        {
            Scroller.verticalNormalizedPosition = 0;
        }

    }

    public void OnWatchAdForCoins()
    {

        // Clearing the listeners first keeps a single OnAdWatchedForCoins on the shared placement
        // event. This drops any listener another screen left there and stops repeated presses from
        // stacking payouts.
        ReferenceManager.instance.adManager.AdPlacements[Constants.AdRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
        ReferenceManager.instance.adManager.AdPlacements[Constants.AdRewardedVideoPlacementIndex].CallbackEvent.AddListener(OnAdWatchedForCoins);
        ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.AdRewardedVideoPlacementIndex);
        GAManager.instance.gameFlowString ="Mainmenu:Ball:GetCoins:WatchVideo";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);

    }

    /// <summary>
    /// Runs as the ad callback: it credits the reward, then fills the Reward panel's text before
    /// activating that panel.
    /// </summary>
    public void OnAdWatchedForCoins()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CoinRewardForAds);
        ReferenceManager.instance.uiManager.PanelsRerefences["Reward"].GetComponent<RewardScreen>().CoinsText.text = ("+" + Constants.CoinRewardForAds);
        ReferenceManager.instance.uiManager.PanelsRerefences["Reward"].SetActive(true);
    }

    public void CheckTotalBallsUnlock()
    {
        totalUnlockedItems = 0;
        totalItems = 0;
        for (int i = 0; i < footBallShopHandler.Balls.Count; i++)
        {

            totalItems++;
            // The per-ball preference is addressed through GameManager's currentItemString, so it
            // is set to each index before GetCurrentBallState is read, just as unlockThisItem does
            // when writing.
            GameManager.instance.currentItemString = (i).ToString();
            if (PreferenceManager.GetCurrentBallState == 1)
            {
                totalUnlockedItems++;
            }
        }

        totalUnlockedItemsText.text = totalUnlockedItems + "/" + totalItems;

    }

    void checkRandomButtonState()
    {
        bool anyLocked = CheckAnyLocked();
        // The button is enabled exactly while any ball is still locked.
        BuyRandomButton.GetComponent<Button>().interactable = anyLocked;
        // Only the alpha changes: 1 while a locked ball remains and 0.3 otherwise, keeping the
        // label's own colour.
        Color textColor = BuyRandomButton.GetComponentInChildren<Text>().color;
        BuyRandomButton.GetComponentInChildren<Text>().color = anyLocked == true
            ? new Color(textColor.r, textColor.g, textColor.b, 1) :
            new Color(textColor.r, textColor.g, textColor.b, 0.3f);
    }

    /// <summary>
    /// Returns true if any index reads 0 from GetBallState, addressing each ball by setting
    /// currentItemString first.
    /// </summary>
    private bool checkIfAnyLockedForStore(int index)
    {
        bool check = false;
        for (int i = 0; i < footBallShopHandler.Balls.Count; i++)
        {
            GameManager.instance.currentItemString = (i).ToString();
            if (PreferenceManager.GetBallState == 0) //means Ball isn't unlocked
            {
                check = true;
            }
        }

        return check;
    }

    private bool CheckAnyLocked()
    {

        bool check = false;
        for (int i = 0; i < footBallShopHandler.Balls.Count; i++)
        {
            // Reads each tile's runtime isUnlocked field, which the tiles load in SetStates; the
            // scan does not stop at the first locked ball.
            if(footBallShopHandler.Balls[i].isUnlocked==0)
            {
                check = true;
            }


        }

        return check;
    }
   
}
