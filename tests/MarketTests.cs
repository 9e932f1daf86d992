using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The market (store prices, purchases through the store stand-in) and the car customization.
/// </summary>
public class MarketTests
{
    static void OpenMarket()
    {
        Game.Start();
        Game.Click("ShopBgButton");
    }

    /// <summary>
    /// Each MarketItemN panel holds a button with the same name, and that button's Text shows the
    /// price.
    /// </summary>
    static string Item(int n)
    {
        return "Interface/MarketPanel/MarketItem" + n + "/MarketItem" + n;
    }

    [Fact]
    public void MarketShowsTheStorePricesWithThePurchaseButtonsOff()
    {
        OpenMarket();
        string[] prices = { "$0.99", "$4.99", "$9.99", "$2.99", "$1.99", "$1.99" };
        for (int n = 1; n <= 6; n++)
        {
            Assert.Equal(prices[n - 1], Game.Text(Item(n) + "/Text"));
            Assert.True(Game.Shown(Item(n)));
            Assert.False(Game.Find(Item(n)).GetComponent<Button>().interactable);
        }
        Assert.False(Game.Shown("Interface/MarketPanel/RestoreButton"));

        Game.Click("MarketVideoCoinButton");
        // With no video ad to show, the press only logs a line naming its source.
        Assert.True(Game.Logged("[AdManager] no ad: Market/MarketVideoCoinButton"));
    }

    /// <summary>
    /// The game's dispatch of a press on the item (its button is never interactable here).
    /// </summary>
    [Theory]
    [InlineData("MarketItem1", 100000, "")]
    [InlineData("MarketItem4", 0, "CarBodyColor30,CarBodyTexture11,CarWheelModel20,CarWheelModelColor21")]
    [InlineData("MarketItem5", 0, "FreeModeTrack14,MissionModeTrack20")]
    [InlineData("MarketItem6", 0, "CarModel25,CarModel3")]
    public void APurchaseGrantsOnlyWhenTheStoreAnswersPaid(string item, int cash, string granted)
    {
        OpenMarket();
        InterfaceScript.instance.OnButton(item);
        // An unpaid answer grants nothing and leaves ads on.
        Assert.True(Game.Logged(": not paid"));
        Assert.Equal(0, GameData.cash);
        Assert.Empty(GameData.boughtShopItems);
        Assert.True(Data.isAdActive);

        UM_InAppPurchaseManager.PayNextPurchase();
        InterfaceScript.instance.OnButton(item);
        Assert.True(Game.Logged(": paid"));

        Game.Start(keepPrefs: true);
        Assert.Equal(cash, GameData.cash);
        Assert.False(Data.isAdActive);
        // The Length filter turns the empty list for MarketItem1 into no names, so that case
        // checks only the 100000 coins.
        Assert.All(granted.Split(',').Where(s => s.Length > 0), name => Assert.Contains(name, GameData.boughtShopItems));
    }

    [Fact]
    public void ACarIsBoughtThroughTheDialogThenChosenAndRaced()
    {
        Game.Start();
        GameData.cash = 6000;
        GameData.boughtShopItems.Add("FreeModeTrack1");
        Game.Click("MainCharRightButton");

        Game.Click("CarModel3");
        // Clicking a car not yet bought only opens the buy alert; the current car stays CarModel1,
        // even after the purchase (6000 - 5000 = 1000).
        Assert.Equal("CarModel1", CarManager.CurrentCarModel.name);
        Assert.Equal("( " + XLocalization.Get("PriceText") + ": $5000 )", Game.Text("Interface/BlurBgPanel/AlertPanel/Price"));
        Game.Click("AlertButton");
        Assert.Equal(1000, GameData.cash);
        Assert.True(StoreItemManager.IsBought("CarModel3"));
        Assert.Equal("CarModel1", CarManager.CurrentCarModel.name);

        Game.Click("CarModel4");
        Assert.Equal(XLocalization.Get("YouDontHaveEnoughCoin"), Game.Text("Interface/BlurBgPanel/AlertPanel/InformationText"));
        Game.Click("AlertCloseButton");
        Assert.False(StoreItemManager.IsBought("CarModel4"));

        // Once a car is bought, clicking it selects it, and the next ride spawns a clone of it.
        Game.Click("CarModel3");
        Assert.Equal("CarModel3", CarManager.CurrentCarModel.name);
        Game.Click("CustomizationPanelBackButton");
        Game.Click("MainCharLeftButton");
        Game.Click("MapsSelect_1");
        Assert.Equal("CarModel3(Clone)", GameObject.FindWithTag("Player").name);
    }
}
