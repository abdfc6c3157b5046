/*
 * Drives the garage screen through text commands and reads its labels back. It checks how the
 * truck and class arrows step and hide at the ends, what buying a truck costs, and when a class's
 * first truck tells its story. It also covers how stat upgrades are priced and capped at twenty
 * levels, and how body kit tiers are priced, bought, saved and drawn on the model. Each test first
 * closes the opening dialogs and treats a null from Line as the control being hidden.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GarageTests : Play
{
    [Fact]
    public void GarageStepsThroughTheTrucksAndClasses()
    {
        CloseDialogs();
        Do("click Garage");
        // On the first truck of the first class neither left arrow is there, and Info says the
        // truck shown is the one in use.
        Assert.Null(Line("CarLeft"));
        Assert.Null(Line("ClassLeft"));
        Assert.Equal("Info: This is your current car", Line("Info"));
        Do("click CarRight");
        // The next truck costs 2000; the player starts with 3000, as the 1000 left after buying
        // this truck in the next test shows.
        Assert.Equal("BuyText: 2000", Line("BuyText"));
        Assert.Equal("Info: Buy this car", Line("Info"));
        // One step plus five more goes from derby1 to derby7, the class's last truck, so the right
        // arrow is gone.
        Do(Enumerable.Repeat("click CarRight", 5).ToArray());
        Assert.Null(Line("CarRight"));
        Assert.Contains("model derby7", Screen());
        // The next class, Monster Trucks, shows a 3000 price, and Derby Trucks after it is the
        // last class, so its right arrow hides.
        Do("click ClassRight");
        Assert.Equal("Class: Monster Trucks", Line("Class"));
        Assert.Equal("BuyText: 3000", Line("BuyText"));
        Assert.NotNull(Line("ClassLeft"));
        Do("click ClassRight");
        Assert.Equal("Class: Derby Trucks", Line("Class"));
        Assert.Null(Line("ClassRight"));
    }

    [Fact]
    public void BuyingATruckTakesItsPriceAndAFirstMonsterTruckOrTruckTellsItsStory()
    {
        CloseDialogs();
        // Buying plays BuyCarSound, takes 2000 of the 3000, and the new gold is already in
        // PlayerPrefs under GoldCurrent.
        Assert.Contains("sound: BuyCarSound", Do("click Garage", "click CarRight", "click Buy"));
        Assert.Equal("Gold: 1000", Line("Gold"));
        Assert.Equal(1000, PlayerPrefs.GetInt("GoldCurrent"));
        Do("click ClassRight");
        // With 1000 gold the 3000 Monster Truck's Buy button is shown off, and clicking it only
        // reports that.
        Assert.Equal("[Buy] (off)", Line("Buy"));
        Assert.Equal("Buy is off", Do("click Buy").Trim());
        // The two Earn clicks add 2200 together, since the purchase leaves 200: 1000 + 2200 - 3000
        // = 200.
        Do("click Earn", "click Earn");
        Assert.Equal("[Buy]", Line("Buy"));
        Do("click Buy");
        Assert.Contains("Story: Big toys for big boys!", Screen());
        Assert.Equal(200, PlayerData.Gold);
        PlayerData.Gold = 20000;
        // A second truck of the same class tells no story, while the next class's first truck
        // tells its own and is marked Bought as truck1 of the tracks class.
        Do("click Close", "click CarRight", "click Buy");
        Assert.DoesNotContain("Story:", Screen());
        Do("click ClassRight", "click Buy");
        Assert.Contains("Story: Do you want to crash this ?", Screen());
        Assert.True(PlayerData.carInformation.GetCarOfType(CarType.truck1, CarClass.tracks).Bought);
    }

    [Fact]
    public void UpgradingAStatTakesItsPriceUpToTwentyLevels()
    {
        CloseDialogs();
        // The first damage level costs 150 (3000 to 2850) and shows 120 damage; the next costs 200
        // (2850 to 2650), and reloading the saved data gives level 2.
        Assert.Contains("sound: UpgradeSound", Do("click Garage", "click UpDamage"));
        Assert.Equal("Gold: 2850", Line("Gold"));
        Assert.Equal("DamageValue: 120", Line("DamageValue"));
        Assert.Equal("DamagePrice: 200", Line("DamagePrice"));
        Do("click UpDamage");
        Assert.Equal(2650, PlayerData.Gold);
        PlayerData.instance.LoadData();
        Assert.Equal(2, PlayerData.carInformation.currentCar.DMGUpgrade);

        PlayerData.Gold = 100000;
        // From level 19 one more HP level costs 1100 and reaches the cap of 20, so UpHP hides;
        // calling Upgrade(2) straight on the manager then changes neither the level nor the gold.
        PlayerData.carInformation.currentCar.HPUpgrade = 19;
        Do("click UpHP");
        Assert.Equal(100000 - 1100, PlayerData.Gold);
        Assert.Null(Line("UpHP"));
        Object.FindObjectOfType<UpgradeManager>().Upgrade(2);
        Assert.Equal(20, PlayerData.carInformation.currentCar.HPUpgrade);
        Assert.Equal(100000 - 1100, PlayerData.Gold);
        // A truck that is not owned shows no upgrade buttons.
        Do("click CarRight");
        Assert.Null(Line("UpDamage"));
    }

    [Fact]
    public void BodyKitTiersShowTheirPricesAndABoughtKitShowsOnTheModel()
    {
        CloseDialogs();
        PlayerData.Gold = 100000;
        Do("click Garage", "click BodyKits");
        // In kit mode the header reads Garage, Buy is hidden, and the front tiers cost 7500, 15500
        // and 23500.
        Assert.Equal("BodyKitsText: Garage", Line("BodyKitsText"));
        Assert.Null(Line("Buy"));
        Assert.Equal(new[] { "KitPrice0: 7500", "KitPrice1: 15500", "KitPrice2: 23500" }, new[] { Line("KitPrice0"), Line("KitPrice1"), Line("KitPrice2") });
        // Tier 0 then tier 1 costs 7500 + 15500 = 23000 and shows damage 106; the model draws only
        // the highest front tier, Front2.
        Do("click Kit0", "click Kit1");
        Assert.Equal(new[] { "KitPrice0: Bought", "KitPrice1: Bought", "KitPrice2: 23500" }, new[] { Line("KitPrice0"), Line("KitPrice1"), Line("KitPrice2") });
        Assert.Equal(100000 - 7500 - 15500, PlayerData.Gold);
        Assert.Equal("DamageValue: 106", Line("DamageValue"));
        Assert.Contains("model derby1 kit Front2", Screen());
        // Clicking a tier that is already owned takes no gold.
        Do("click Kit0");
        Assert.Equal(100000 - 7500 - 15500, PlayerData.Gold);
        // The first rear tier raises HP to 1150 and adds Rear1 to the model; the sills tiers are
        // dearer at 13500, 27500 and 33500.
        Do("click Rear", "click Kit0");
        Assert.Equal("KitPrice0: Bought", Line("KitPrice0"));
        Assert.Equal("HPValue: 1150", Line("HPValue"));
        Assert.Contains("model derby1 kit Front2 Rear1", Screen());
        Do("click Sills");
        Assert.Equal(new[] { "KitPrice0: 13500", "KitPrice1: 27500", "KitPrice2: 33500" }, new[] { Line("KitPrice0"), Line("KitPrice1"), Line("KitPrice2") });
        // After a reload the saved front tier is 2, and the rear tier is stored in bodyKits.button
        // as 1.
        PlayerData.instance.LoadData();
        Assert.Equal(2, PlayerData.carInformation.currentCar.bodyKits.front);
        Assert.Equal(1, PlayerData.carInformation.currentCar.bodyKits.button);
        // Clicking BodyKits again leaves kit mode: the header reads Body kits and the upgrade
        // buttons return.
        Do("click BodyKits");
        Assert.Equal("BodyKitsText: Body kits", Line("BodyKitsText"));
        Assert.NotNull(Line("UpDamage"));
    }

    [Fact]
    public void StartDerbyMakesTheTruckCurrentAndLoadsItsArena()
    {
        CloseDialogs();
        PlayerData.Gold = 10000;
        // The first pack's highest level is raised to 6 before Arena1 is chosen, as the jet and
        // water tests also do.
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 6;
        // Buying derby2 on the competition screen and starting plays StartSound; after 0.1 s the
        // Deck scene is loaded, with derby2 as the current car and as the spawned player truck,
        // Cars[0].
        Assert.Contains("sound: StartSound", Do("click Career", "click Arena1", "click Competition 1", "click CarRight", "click Buy", "click Start Derby", "wait 0.1"));
        Assert.Equal("Deck", Scene);
        Assert.Equal(CarType.derby2, PlayerData.carInformation.currentCar.type);
        Assert.Equal(CarNameEbobo.derby2, Cars[0].carNameEbobo);
    }
}
