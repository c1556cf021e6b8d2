/*
 * Holds the shop's sprites, colours, buttons and ball items. OnSelection hides the previous item's
 * selection border and records the new index, and it ignores a repeat of the current index. The
 * back button hands off to the UI manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FootballsShopHandler : MonoBehaviour
{

    public Sprite LockedSprite;
    public Sprite UnlockedSprite;
    public Sprite ItemSelectionBorderSprite;
    public Sprite CurrentBallSprite;

    public Color lockedColor;
    public Color UnlockedColor;

    public GameObject watchAdButton;
    public GameObject directBuyButton;

    public List<ShopItem> Balls = new List<ShopItem>();

    public int previousCount;
    public int currentIndex;

    bool isTileSelected = false;
    bool isUnlocked = false;


    public void OnSelection(int index)
    {

        if (index == currentIndex)
        {
            return;
        }
        Balls[currentIndex].ItemSelection.enabled = false;

        currentIndex = index;
    }

    public GameObject DirectBuyButton;

    public void OnBackButton()
    {
        ReferenceManager.instance.uiManager.OnBackButton();
    }

    void OnEnable()
    {

    }

    void CheckTotalBallsUnlocked()
    {
    }


}
