/*
 * Drives one ball tile in the shop. It loads the ball's persisted unlock and selected state, then
 * shows a locked or unlocked sprite and a selection border. On click it makes an unlocked ball
 * current, or marks a locked one for direct purchase. Unlock and selection are written to
 * PreferenceManager, addressed by first setting currentItemString to myIndex. Tiles listen to
 * GameManager.OnFootBallUnlocked so they drop their current marker when another ball is announced.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopItem : MonoBehaviour
{
    public FootballsShopHandler shopPanel;
    public Image StateImage;
    public Image ItemImage;
    public Image ItemSelection;


    public int myIndex;
    public bool isWatchToUnlock;

    [Header("Runtime")]
    public int isUnlocked;

    [ConditionalHide("isWatchToUnlock", true)]
    public int AdLeftToWatch;

    [ConditionalHide("isWatchToUnlock", true)]
    public int AdPrice = 3;

    public bool isCurrent;

    // Use this for initialization
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnSelection);
        ItemSelection.enabled = false;
        SetStates();
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so only active tiles react to the static
        // event.
        GameManager.OnFootBallUnlocked += OnFootBallChanged;
    }

    void OnDisable()
    {
        GameManager.OnFootBallUnlocked -= OnFootBallChanged;
    }

    void OnFootBallChanged(int index)
    {
        // Only the tile that was current reacts: its border is cleared and its sprite returns to
        // unlocked, since a current ball was unlocked.
        if (index != myIndex)
        {

            if (isCurrent)
            {
                StateImage.sprite = shopPanel.UnlockedSprite;
                ItemSelection.enabled = false;
                isCurrent = false;
            }

        }
    }

    void SetStates()
    {
        // Ball 0 is written as unlocked on every Awake, so the first ball starts owned.
        if(myIndex == 0)
        {
            unlockThisItem();

        }
        GameManager.instance.currentItemString = myIndex.ToString();
        isUnlocked = PreferenceManager.GetCurrentBallState;

        if (isUnlocked == 0)
        {
            StateImage.sprite = shopPanel.LockedSprite;
        }
        else if (isUnlocked == 1)
        {


            StateImage.sprite = shopPanel.UnlockedSprite;

            if (PreferenceManager.GetCurrentSelectedBall == myIndex)
            {
                ItemSelection.color = shopPanel.UnlockedColor;
                ItemSelection.enabled = true;
                isCurrent = true;
            }
        }
    }

    public void OnSelection()
    {
        shopPanel.OnSelection(myIndex);
        // The direct-buy button is hidden first and shown again only in the locked branch.
        shopPanel.directBuyButton.SetActive(false);
        GAManager.instance.gameFlowString ="Mainmenu:Ball:SelectBall";
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);
        if (isUnlocked == 1)
        {
            ItemSelection.enabled = true;
            ItemSelection.color = shopPanel.UnlockedColor;
            
            SetThisAsCurrent();
            Debug.Log("item is unlocked");
        }

     
        else
        {
            ItemSelection.color = shopPanel.lockedColor;
            ItemSelection.enabled = true;
            shopPanel.directBuyButton.SetActive(true);
            Debug.Log("item is locked");
        }
    }

    
    public void unlockThisItem()
    {
        GameManager.instance.currentItemString = myIndex.ToString();
        PreferenceManager.GetCurrentBallState = 1;
        isUnlocked = 1;
        StateImage.sprite = shopPanel.UnlockedSprite;
    }

    public void SetThisAsCurrent()
    {
        shopPanel.directBuyButton.SetActive(false);
        ItemSelection.color = shopPanel.UnlockedColor;
        ItemSelection.enabled = true;
        // Persists the choice before telling GameManager, so SetStates on a later Awake restores
        // the border on this tile.
        PreferenceManager.GetCurrentSelectedBall = myIndex;
        GameManager.instance.SetCurrentFootBall(myIndex);

        isCurrent = true;
    }
}
