/*
 * Checks that adding and removing coins updates the stored balance and the menu coin display,
 * which shortens thousands so 1500 shows as "1.5K" while 500 stays plain.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
    [Fact]
    public void AddingAndRemovingCoinsUpdatesPrefsAndTheCoinDisplay()
    {
        Game.Launch();
        Game.Run("wait 3");
        var display = Object.FindObjectOfType<CurrenyUi>();
        Assert.Equal("50", display.currencyText.text);

        ReferenceManager.instance.currencyManager.AddToCurrency(1450);
        Assert.Equal(1500, PreferenceManager.GetCurrency);
        Assert.Equal("1.5K", display.currencyText.text);

        ReferenceManager.instance.currencyManager.RemoveFromCurrency(1000);
        Assert.Equal(500, PreferenceManager.GetCurrency);
        Assert.Equal("500", display.currencyText.text);
    }
}
