/*
 * Tests the ball shop and the in-app store end to end by driving Game.Launch and Game.Run scripts
 * of taps, waits and escapes. Results are read from PreferenceManager, panel widgets and Game.Log.
 * Panel finds a panel by tag through ReferenceManager. Product uses reflection to reach
 * IAPManager's private static store controller so receipts can be read or changed. Business
 * returns the first analytics business line in the log, or null if there is none. A prefs store
 * from Game.NewPrefs is reused by a second Launch to check what persists.
 * UnityPurchasing.ApprovePurchases decides whether store purchases complete; tests that leave it
 * unset expect nothing to change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopStoreTests
{
    static GameObject Panel(string tag) => ReferenceManager.instance.uiManager.PanelsRerefences[tag];
    /// <summary>
    /// Waits three steps so the main menu is ready, then opens the shop from it.
    /// </summary>
    static Shop OpenShop() { Game.Run("wait 3", "tap MainMenu OnItemStoreButton"); return Panel("Shop").GetComponent<Shop>(); }
    static List<ShopItem> Balls(Shop shop) => shop.footBallShopHandler.Balls;
    static Product Product(string id) => ((IStoreController)typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).products.WithID(id);
    static string Business() => Game.Log.ToString().Split('\n').FirstOrDefault(l => l.StartsWith("Analytics: business"));

    [Fact]
    public void BallShopUnlocksSelectsAndSellsBalls()
    {
        // One prefs store is kept for both launches so the second half can check what was saved.
        string prefs = Game.NewPrefs();
        Game.Launch(prefs);
        var shop = OpenShop();
        // A fresh profile owns only ball 0: one unlocked ball of ten, shown with the unlocked
        // sprite, while ball 1 shows the locked one.
        Assert.Equal("1/10", shop.totalUnlockedItemsText.text);
        Assert.Equal(shop.footBallShopHandler.UnlockedSprite, Balls(shop)[0].StateImage.sprite);
        Assert.Equal(shop.footBallShopHandler.LockedSprite, Balls(shop)[1].StateImage.sprite);

        // Balance starts at 50, and the ad reward adds 50 to reach 100, the price of a random
        // ball.
        Game.Run("tap Shop OnWatchAdForCoins");
        Assert.Equal(100, PreferenceManager.GetCurrency);
        Assert.Equal("+50", Panel("Reward").GetComponent<RewardScreen>().CoinsText.text);
        Assert.True(Panel("Reward").activeSelf);

        Game.Run("tap Shop OnBuyRandom NotEnoughMessage");
        int random = PreferenceManager.GetCurrentSelectedBall;
        Assert.NotEqual(0, random);
        Assert.Equal(1, Balls(shop)[random].isUnlocked);
        Assert.Equal("2/10", shop.totalUnlockedItemsText.text);
        int afterRandom = PreferenceManager.GetCurrency;   // 100 - 100, plus the two-balls mission's reward
        Assert.Equal(ReferenceManager.instance.missionsScript.Missions[4].NumberOfGems, afterRandom);

        // Only ball 0 and the random ball are unlocked, so ball 3 is locked unless the random pick
        // was 3, in which case 4 is.
        int locked = random == 3 ? 4 : 3;
        Game.Run("tap ShopItem#" + locked + " OnSelection");
        Assert.True(shop.footBallShopHandler.directBuyButton.activeSelf);
        // Adds exactly the direct-buy price of 200, so after the buy the balance is expected back
        // at afterRandom.
        ReferenceManager.instance.currencyManager.AddToCurrency(200);
        Game.Run("tap Shop OnDirectBuy NotEnoughMessage");
        Assert.Equal(afterRandom, PreferenceManager.GetCurrency);
        Assert.Equal(locked, PreferenceManager.GetCurrentSelectedBall);
        Assert.False(shop.footBallShopHandler.directBuyButton.activeSelf);
        Assert.Equal("3/10", shop.totalUnlockedItemsText.text);

        // Selecting ball 0 and then the random ball shows that selecting an owned ball makes it
        // current without a purchase.
        Game.Run("tap ShopItem#0 OnSelection", "tap ShopItem#" + random + " OnSelection");
        Assert.Equal(random, PreferenceManager.GetCurrentSelectedBall);
        Game.Run("tap Shop OnCoinsIcon", "escape");   // Escape closes the store over the shop, not the shop
        Assert.False(Panel("Store").activeSelf);
        Assert.True(shop.gameObject.activeSelf);
        Game.Run("escape");
        Assert.False(shop.gameObject.activeSelf);

        // Relaunching on the same prefs must keep the count and the current ball. The match then
        // started is expected to texture its ball "Ball" plus that index.
        Game.Launch(prefs);
        shop = OpenShop();
        Assert.Equal("3/10", shop.totalUnlockedItemsText.text);
        Assert.True(Balls(shop)[random].isCurrent);
        Game.Run("tap Shop OnBackButton", "tap MainMenu OnQuickMatch", "tap MainMenu OnPlayButton", "wait 6");
        var ball = Object.FindObjectOfType<BallTexturesHandler>();
        Assert.Equal("Ball" + random, ball.GetComponent<MeshRenderer>().material.mainTexture.name);
    }

    [Fact]
    public void StoreSellsPacksAndRemovesAdsOnceThePurchaseIsApproved()
    {
        Game.Launch();
        Game.Run("wait 3");
        ReferenceManager.instance.iapManager.Iaps[1].Price = "2,29 €";   // as a store that gives its prices
        Game.Run("tap MainMenu OnCoinsIcon");
        var store = Panel("Store").GetComponent<Store>();
        // The three coin bundles are expected to show 200, 500 and 1200. Only price 1 takes the
        // store-given text; the others keep their defaults.
        Assert.Equal(new[] { "200", "500", "1200" }, new[] { store.CoinsBundleOnePlaceHolder, store.CoinsBundleTwoPlaceHolder, store.CoinsBundleThreePlaceHolder }.Select(t => t.text));
        Assert.Equal(new[] { "$0.99", "2,29 €", "$3.99", "$2.99" }, store.pricesText.Select(t => t.text));

        // From here the stubbed store completes purchases, so the coin and ads-removal packs pay
        // out.
        UnityPurchasing.ApprovePurchases = true;
        Game.Run("tap Store OnIAP 1");
        // The starting 50 plus the 500-coin pack gives 550.
        Assert.Equal(550, PreferenceManager.GetCurrency);
        Assert.True(store.SuccessPop.activeSelf);
        Assert.Equal("Congrats, You Purhcased 500Coins", store.CoinsSuccessDisplayText.text);
        Assert.Equal("You have successfully bought 500 Coins", MNPopup.Shown.message);
        // The receipt is a JSON wrapper whose Payload field is itself JSON carrying json and
        // signature. The business analytics line is expected to repeat both.
        var wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(Product("coins_500").receipt);
        var receipt = (Dictionary<string, object>)MiniJson.JsonDecode((string)wrapper["Payload"]);
        Assert.Equal("Analytics: business  0 Coins500 coins_500 Pile receipt=" + receipt["json"] + " signature=" + receipt["signature"], Business());

        // Pack 3 is expected to set the ads-removed flag instead of adding coins.
        Game.Run("tap Store OnOkayButton", "tap Store OnIAP 3");
        Assert.Equal(1, PreferenceManager.AdsRemoved);
        Assert.Equal("Congrats, Ads are removed", store.CoinsSuccessDisplayText.text);
        Game.Run("tap Store OnOkayButton");
        Assert.False(store.SuccessPop.activeSelf);
        Game.Run("escape");
        Assert.False(store.gameObject.activeSelf);
        // Closing the store is expected to return to the main menu with the player character shown
        // again.
        Assert.True(Panel("MainMenu").GetComponent<MainMenu>().PlayerCharacter.activeSelf);
    }

    [Fact]
    public void BuyingWithTooFewCoinsShowsTheMessageAndChangesNothing()
    {
        Game.Launch();
        var shop = OpenShop();
        var message = Panel("Shop").GetComponentsInChildren<Text>(true).First(t => t.name == "NotEnoughMessage").gameObject;
        ReferenceManager.instance.currencyManager.AddToCurrency(49);   // 99: one short of a random ball
        Game.Run("tap Shop OnBuyRandom NotEnoughMessage");
        Assert.True(message.activeSelf);
        // The not-enough message is expected to hide itself again after two wait steps.
        Game.Run("wait 2");
        Assert.False(message.activeSelf);

        ReferenceManager.instance.currencyManager.AddToCurrency(100);   // 199: one short of a direct buy
        Game.Run("tap ShopItem#2 OnSelection", "tap Shop OnDirectBuy NotEnoughMessage");
        Assert.True(message.activeSelf);
        // A failed direct buy leaves the balance at 199, the count at 1/10 and ball 0 selected.
        Assert.Equal(199, PreferenceManager.GetCurrency);
        Assert.Equal("1/10", shop.totalUnlockedItemsText.text);
        Assert.Equal(0, PreferenceManager.GetCurrentSelectedBall);
    }

    [Fact]
    public void RandomBuyPicksOnlyLockedBallsAndIsDisabledOnceAllAreUnlocked()
    {
        Game.Launch();
        Game.Run("wait 3");
        foreach (int i in new[] { 1, 3, 4, 5, 6, 8, 9 })   // as bought earlier; 2 and 7 stay locked
        {
            // Each pass names ball i as the current item and then marks its state as 1, recording
            // it as unlocked before the shop opens.
            GameManager.instance.currentItemString = i.ToString();
            PreferenceManager.GetCurrentBallState = 1;
        }
        var shop = OpenShop();
        Assert.True(shop.BuyRandomButton.GetComponent<Button>().interactable);
        // The starting 50 plus 200 gives 250, enough for two random buys at 100 each.
        ReferenceManager.instance.currencyManager.AddToCurrency(200);
        Game.Run("tap Shop OnBuyRandom NotEnoughMessage");
        int first = PreferenceManager.GetCurrentSelectedBall;
        Assert.Contains(first, new[] { 2, 7 });
        Game.Run("tap Shop OnBuyRandom NotEnoughMessage");
        // Two locked balls remain. If the first pick was 2, the second must be 7, and the other
        // way round: 9 - first.
        Assert.Equal(9 - first, PreferenceManager.GetCurrentSelectedBall);
        Assert.Equal("10/10", shop.totalUnlockedItemsText.text);
        // With every ball owned, the random-buy button is expected to be disabled.
        Assert.False(shop.BuyRandomButton.GetComponent<Button>().interactable);
    }

    [Fact]
    public void UnpaidPurchasesChangeNothing()
    {
        Game.Launch();
        Game.Run("wait 3", "tap MainMenu OnCoinsIcon");
        // ApprovePurchases is never set here, so all four pack taps are expected to leave balance,
        // flag, popup and analytics untouched.
        for (int i = 0; i < 4; i++) Game.Run("tap Store OnIAP " + i);
        Assert.Equal(50, PreferenceManager.GetCurrency);
        Assert.Equal(0, PreferenceManager.AdsRemoved);
        Assert.False(Panel("Store").GetComponent<Store>().SuccessPop.activeSelf);
        // No popup may have been shown at all, hence the null-conditional read.
        Assert.NotEqual("Purchase Successful ", MNPopup.Shown?.title);
        Assert.Null(Business());
    }

    [Fact]
    public void AReceiptTheValidatorRefusesUnlocksNothing()
    {
        Game.Launch();
        Game.Run("wait 3", "tap MainMenu OnCoinsIcon");
        UnityPurchasing.ApprovePurchases = true;
        Game.Run("tap Store OnIAP 0");
        // One approved 200-coin pack lifts 50 to 250 and stores a receipt that the next lines
        // alter.
        Assert.Equal(250, PreferenceManager.GetCurrency);
        var product = Product("coins_200");
        // The receipt property is written by reflection. The app's own identifier is replaced with
        // another, so the receipt no longer names this app.
        typeof(Product).GetProperty("receipt").SetValue(product, product.receipt.Replace(Application.identifier, "com.other.game"));
        // The log is cleared so the asserts below see only what the replayed purchase writes.
        Game.Log.Clear();
        // PurchaseEventArgs is built through its non-public constructor and sent straight to
        // ProcessPurchase, replaying the purchase with the altered receipt.
        ReferenceManager.instance.iapManager.ProcessPurchase((PurchaseEventArgs)System.Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { product }, null));
        Assert.Equal(250, PreferenceManager.GetCurrency);
        Assert.Null(Business());
        Assert.Contains("Invalid receipt, not unlocking content", Game.Log.ToString());
    }

    [Fact]
    public void SocialButtonsOpenTheirAddressesAndRewardTheFirstTapOnly()
    {
        string prefs = Game.NewPrefs();
        Game.Launch(prefs);
        Game.Run("wait 3", "tap MainMenu OnCoinsIcon");
        // Each social button is tapped twice. Both taps are expected to open its address, but the
        // three rewards are paid only once.
        foreach (var button in new[] { "OnFacebookButton", "OnInstagramButton", "OnRateButton" })
            Game.Run("tap Store " + button, "wait 1", "tap Store " + button, "wait 1");
        Assert.Equal(50 + Constants.FacbookSharingCurrencyReward + Constants.InstagramSharingCurrenryReward + Constants.RateUsCurrencyReward, PreferenceManager.GetCurrency);
        string log = Game.Log.ToString();
        Assert.Equal(2, log.Split("OpenURL: https://www.facebook.com/").Length - 1);
        Assert.Equal(2, log.Split("OpenURL: https://www.instagram.com/").Length - 1);
        Assert.Equal(2, log.Split("OpenURL: https://play.google.com/store/apps/details?id=" + Constants.packageName).Length - 1);

        // After relaunching on the same prefs, a further Facebook tap is expected to pay nothing
        // more and leave the saved balance at 200.
        Game.Launch(prefs);
        Game.Run("wait 3", "tap MainMenu OnCoinsIcon", "tap Store OnFacebookButton", "wait 1");
        Assert.Equal(200, PreferenceManager.GetCurrency);
    }
}
