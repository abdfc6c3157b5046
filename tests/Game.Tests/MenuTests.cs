/*
 * Drives the game through typed menu commands and checks what its screen dump, save data and
 * active scene show afterward. Each test starts from the Play base, which launches the game at its
 * Menu on an empty save folder, so most tests first call CloseDialogs to dismiss the two story
 * dialogs that open over the menu. State is read in two ways: by parsing lines of the "screen"
 * dump through Screen and Line, and by reading PlayerData, MenuManager or GameManager directly.
 * Several tests overwrite PlayerData in memory and then call LoadData or Restart, so that the
 * asserts pass only if the value was really saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Play
{
    [Fact]
    public void FirstRunIsANewGameWhoseIntroDialogsPauseIt()
    {
        string screen = Screen();
        Assert.Contains("Story: What do we have here?", screen);
        Assert.Contains("Story: Welcome to the team!", screen);
        // While the intro dialogs are open, the game is paused with timeScale 0; the two Close
        // clicks in CloseDialogs bring it back to 1.
        Assert.Equal(0, Time.timeScale);
        CloseDialogs();
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Story:", Screen());
        Do("click Garage");
        Assert.Equal("Gold: 3000", Line("Gold"));
        // Flattens the cars of every class pack, so the next assert proves that Derby 1 is the
        // only car bought in any class.
        IEnumerable<CarInfo> cars = PlayerData.carInformation.carInfoPack.SelectMany(p => p.carInfo);
        Assert.Equal(new[] { "Derby 1" }, cars.Where(c => c.Bought).Select(c => c.name));
        Assert.Equal("Derby 1", PlayerData.carInformation.currentCar.name);
        Assert.False(PlayerData.storySave.port || PlayerData.storySave.deck || PlayerData.storySave.buyMonsterTrack || PlayerData.storySave.buyTrack);
    }

    [Fact]
    public void ProgressSurvivesARestartAndClearDataStartsOver()
    {
        CloseDialogs();
        // Earn adds 1100, buying the car to the right costs 2000 and one engine upgrade costs 150,
        // as the gold check after the restart spells out.
        Do("click Garage", "click Earn", "click CarRight", "click Buy", "click UpEngine");
        PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel = 4;
        // The level progress is written straight into PlayerData, so it is saved explicitly before
        // Restart, which quits and relaunches on the same folder.
        PlayerData.instance.SaveData();
        Restart();
        Assert.Contains("Story: Back for more?", Screen());
        Assert.DoesNotContain("What do we have here?", Screen());
        // 3000 starting gold + 1100 - 2000 - 150 = 1950.
        Assert.Equal(3000 + 1100 - 2000 - 150, PlayerData.Gold);
        CarInfo derby2 = PlayerData.carInformation.GetCarOfType(CarType.derby2, CarClass.derbu);
        Assert.True(derby2.Bought);
        Assert.Equal(1, derby2.EngineUpgrade);
        Assert.Equal(4, PlayerData.levelPackInformation.levelPackInfo[1].currentHighestLevel);

        // After ClearData and a restart, the game behaves like a first run again: the first-run
        // story line, 3000 gold, Derby 2 unbought and no engine upgrade.
        PlayerData.instance.ClearData();
        Restart();
        Assert.Contains("Story: What do we have here?", Screen());
        Assert.Equal(3000, PlayerData.Gold);
        Assert.False(PlayerData.carInformation.GetCarOfType(CarType.derby2, CarClass.derbu).Bought);
        Assert.Equal(0, PlayerData.carInformation.GetCarOfType(CarType.derby1, CarClass.derbu).EngineUpgrade);
    }

    [Fact]
    public void ASaveFileHoldingATypeOffTheListIsRefused()
    {
        // Writes a Hashtable with BinaryFormatter under the save file name and expects LoadData to
        // reject it with a SerializationException instead of loading it.
        using (FileStream file = File.Create(Path.Combine(folder, "playerDatav0_1.dat")))
            new BinaryFormatter().Serialize(file, new System.Collections.Hashtable());
        Assert.Throws<SerializationException>(() => PlayerData.instance.LoadData());
    }

    [Fact]
    public void ClassButtonsSetTheClassItsNameAndPicture()
    {
        CloseDialogs();
        Do("click Class1");
        Assert.Equal(CarClass.monsterTrack, MenuManager.instance.curretCarClassSelekt);
        Assert.Equal("ClassName: Monster Trucks", Line("ClassName"));
        Assert.Equal("monster", MenuManager.instance.carImageinMaps.sprite.name);
        Do("click Class2");
        Assert.Equal(CarClass.tracks, MenuManager.instance.curretCarClassSelekt);
        // Class2 is the tracks class, yet its label in the levels view reads "Derby Trucks".
        Assert.Equal("Derby Trucks", MenuManager.instance.CarNameInLevels.text);
    }

    [Fact]
    public void CareerShowsTheArenasAndTheCompetitionsReached()
    {
        CloseDialogs();
        Do("click Career");
        // Arena1 is listed as "(off)" on a fresh save.
        Assert.Equal("[Arena1] (off)", Line("Arena1"));
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 6;
        // Back and Career again, so the menu rebuilds its lists after the direct write to pack 0.
        Do("click Back", "click Career", "click Arena1");
        Assert.Equal("ArenaName: USS “Battlefield“", Line("ArenaName"));
        // Local function that takes a new screen dump on each call, so the counts always describe
        // the arena opened last.
        string[] Levels() => Screen().Split('\n').Where(l => l.StartsWith("[Level(Clone)]")).ToArray();
        Assert.Equal(10, Levels().Length);
        // Arena1 has no progress written, so only its first competition is enabled.
        Assert.Single(Levels(), l => !l.Contains("(off)"));
        Do("click Back", "click Career", "click Arena0");
        Assert.Equal("ArenaName: Coliseum Arena", Line("ArenaName"));
        Assert.Equal(10, Levels().Length);
        // A currentHighestLevel of 6 enables competitions 0 to 6, which makes 7 of the 10 enabled.
        Assert.Equal(7, Levels().Count(l => !l.Contains("(off)")));
    }

    [Fact]
    public void PickingACompetitionSavesACareerMatchAndOpensTheGarageToStartIt()
    {
        CloseDialogs();
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 2;
        Do("click Career", "click Arena0", "click Competition 3");
        Assert.Equal("BuyText: Start Derby", Line("BuyText"));
        // The garage opened for a career match has no ClassRight button.
        Assert.Null(Line("ClassRight"));
        PlayerData.instance.missionType = MissionType.random;
        PlayerData.missionLevel = 0;
        // Both values are overwritten first, so reading back carrer, level 2 and pack 0 proves
        // that picking a competition saved them. "Competition 3" maps to missionLevel 2.
        PlayerData.instance.LoadData();
        Assert.Equal(MissionType.carrer, PlayerData.instance.missionType);
        Assert.Equal(2, PlayerData.missionLevel);
        Assert.Equal(0, PlayerData.missionPack);
    }

    [Fact]
    public void RandomMatchPlaysAnOwnedTruckInARandomArena()
    {
        CloseDialogs();
        // Starting from carrer means the random value read back after LoadData can only come from
        // the Solo click.
        PlayerData.instance.missionType = MissionType.carrer;
        Do("click Solo");
        PlayerData.instance.LoadData();
        Assert.Equal(MissionType.random, PlayerData.instance.missionType);
        // 10000 gold covers buying the second derby, so the random match may pick either owned
        // derby.
        PlayerData.Gold = 10000;
        PlayerData.instance.missionType = MissionType.carrer;
        Do("click Garage", "click CarRight", "click Buy", "click Back", "click Random", "wait 0.1");
        // missionPack decides the scene: pack 0 loads Port and any other pack loads Deck.
        Assert.Equal(PlayerData.missionPack == 0 ? "Port" : "Deck", Scene);
        Assert.Equal(MissionType.random, PlayerData.instance.missionType);
        Assert.Contains(Cars[0].carNameEbobo, new[] { CarNameEbobo.derby1, CarNameEbobo.derby2 });
        // The random match runs on the first entry of randomlevels, checked by reference.
        Assert.Same(GameManager.instance.tackManager.randomlevels[0], GameManager.instance.tackManager.CurrentLevel);
    }

    [Fact]
    public void EarnPaysElevenHundredOncePerAd()
    {
        CloseDialogs();
        // Do returns only what these commands printed, so the ad message must come from this
        // click. 3000 + 1100 = 4100, and a second Earn gives 5200.
        Assert.Contains("rewarded ad shown", Do("click Garage", "click Earn"));
        Assert.Equal("Gold: 4100", Line("Gold"));
        Do("click Earn");
        Assert.Equal(5200, PlayerData.Gold);
        Do("click Back", "click Garage");
        Assert.Contains("sound: TapSound", Do("click Earn"));
    }

    [Fact]
    public void SteeringChoiceIsSavedAndSetsTheControlsInTheMatch()
    {
        CloseDialogs();
        Do("click Buttons");
        PlayerData.steeringType = 0;
        PlayerData.instance.LoadData();
        // Buttons saves steeringType 3, read back after it was reset to 0 in memory.
        Assert.Equal(3, PlayerData.steeringType);
        Career();
        Assert.NotNull(Line("LeftButton"));
        Assert.NotNull(Line("RightButton"));
        Assert.Null(Line("SteeringWheel"));
        var controller = Cars[0].GetComponent<RCCCarControllerV2>();
        Assert.False(controller.steeringWheelControl || controller.useAccelerometerForSteer);
        // Switching to Tilt from the pause menu turns on accelerometer steering and removes the
        // left button from the screen.
        Do("click Pause", "click Tilt");
        Assert.True(controller.useAccelerometerForSteer);
        Assert.Null(Line("LeftButton"));
    }

    [Fact]
    public void AchievementsCountTheSaveAndTheMatchesAndPayAReadyReward()
    {
        CloseDialogs();
        PlayerData.Gold = 20000;
        // Buys a truck in the next class and a body kit, which the achievement counters then
        // reflect.
        Do("click Garage", "click ClassRight", "click Buy", "click Close", "click BodyKits", "click Kit0", "click BodyKits", "click Back");
        Do("click Class1", "click Career", "click Arena0", "click Competition 1", "click Start Derby", "wait 0.1", "click Close");
        Win();
        Do("click Menu", "wait 0.1", "click Close", "click Achievements");
        string screen = Screen();
        Assert.Equal(10, screen.Split('\n').Count(l => l.StartsWith("Achievement")));
        Assert.Contains("Achievement0: Buy a truck of each class: 2/3", screen);
        Assert.Contains("Achievement1: Buy a body kit: reward ready, 500", screen);
        Assert.Contains("Achievement5: Win 10 matches in a Monster Truck: 1/10", screen);
        Assert.Contains("Achievement8: Wreck 99 enemies: 9/99", screen);
        int gold = PlayerData.Gold;
        Do("click Achievement1");
        // The reward is checked in PlayerPrefs under "GoldCurrent", so paying it also persists the
        // new total.
        Assert.Equal(gold + 500, PlayerPrefs.GetInt("GoldCurrent"));
        Assert.Equal("Achievement1: Buy a body kit: reward taken", Line("Achievement1"));
        // The "reward taken" state must survive a restart, so it cannot be held only in memory.
        Restart();
        Do("click Close", "click Achievements");
        Assert.Equal("Achievement1: Buy a body kit: reward taken", Line("Achievement1"));
    }

    [Fact]
    public void AnEntryBelowItsGoalStaysToDoAndAReadyRewardIsPaidOnce()
    {
        CloseDialogs();
        PlayerData.carInformation.GetCarOfType(CarType.truck1, CarClass.tracks).Bought = true;
        CarInfo derby1 = PlayerData.carInformation.currentCar;
        derby1.HPUpgrade = 20;
        // HP 20, DMG 10 and Steer 10 each reach 10, which gives 3 of the 5 stats; HP 20 alone also
        // makes "Upgrade a stat to 20" ready.
        derby1.DMGUpgrade = derby1.SteerUpgrade = 10;
        Do("click Achievements");
        Assert.Equal("Achievement2: Own every Derby Truck: 1/2", Line("Achievement2"));
        Assert.Equal("Achievement7: Upgrade every stat to 10: 3/5", Line("Achievement7"));
        Do("click Achievement2");
        // Clicking an entry that is below its goal changes neither the entry nor the gold.
        Assert.Equal("Achievement2: Own every Derby Truck: 1/2", Line("Achievement2"));
        Assert.Equal(3000, PlayerData.Gold);
        Assert.Equal("Achievement3: Upgrade a stat to 20: reward ready, 2000", Line("Achievement3"));
        Do("click Achievement3", "click Achievement3", "click Back", "click Achievements", "click Achievement3");
        // Five clicks, one of them after reopening the list, pay 2000 only once: 3000 becomes
        // 5000.
        Assert.Equal(5000, PlayerData.Gold);
    }

    [Fact]
    public void MenuCameraTurnsEasesToTheGarageViewAndButtonsTap()
    {
        CloseDialogs();
        Transform pivot = Object.FindObjectOfType<CameraRotation>().transform;
        float before = pivot.eulerAngles.y;
        Do("wait 1");
        // Left for one second, the menu camera pivot turns by about 30 degrees of yaw.
        Assert.InRange(pivot.eulerAngles.y - before, 29, 31);
        Assert.Contains("sound: TapSound", Do("click Garage", "wait 3"));
        // Three seconds after the Garage click, the pivot settles at about 285 degrees and the
        // garage camera replaces the main camera.
        Assert.InRange(pivot.eulerAngles.y, 284, 286);
        Assert.True(MenuManager.instance.garageCamera.activeSelf);
        Assert.False(MenuManager.instance.mainCamera.activeSelf);
    }
}
