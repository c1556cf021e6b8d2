/*
 * Tracks which tile of a shop list is selected and shows that tile's item image in a shared
 * display image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace UI
{
    public class ShopScrollPanel : MonoBehaviour
    {
        public Sprite Locked;
        public Sprite Unlocked;
        public Sprite ItemSelectionBorder;
        public Sprite currentShuriken;
        public Color lockedColor;
        public Color UnlockedColor;
        public GameObject watchAdButton;
        public GameObject directBuyButton;
     
        public List<ShopItem> Tiles = new List<ShopItem>();

        public Image shurikenDisplay;
        public int previousCount;
        public int currentIndex;
        bool isTileSelected = false;
        bool isUnlocked = false;
       

        public void OnSelection(int index)
        {
           
            // Re-selecting the current index returns early and leaves the display untouched; any
            // other index replaces currentIndex and copies that tile's sprite.
            if (index == currentIndex)
            {
               
                return;

            }
            else
            {
                currentIndex = index;
                shurikenDisplay.sprite = Tiles[currentIndex].ItemImage.sprite;
            }
        }
    }
}
