/*
 * Plays whole matches through text commands: clicks, waits, rams between numbered cars, jet
 * touches and drowning. Each test checks the outcome against PlayerData and the shown labels.
 * Cars[0] is the player and 1 to 9 are bots; a ram names the attacker, the target, the speed and
 * the side of the target that is struck. The tests cover spawning and stats, ram damage and its
 * per-target cooldown, kit pieces knocked off per side, the bomb and jet hazards, water, win and
 * lose screens with rewards and unlocks, random matches, pause, achievements, and the smoothing of
 * labels and velocity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Game.Mode;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MatchTests : Play
{
    [Fact]
    public void MatchSpawnsThePlayersTruckAndNineBotsWithTheirStats()
    {
        CloseDialogs();
        CarInfo derby1 = PlayerData.carInformation.currentCar;
        // HP level 2 and sills tier 1 are saved before the match, so the spawned truck starts at
        // 1410 HP and shows the sills as Left1 Right1.
        derby1.HPUpgrade = 2;
        derby1.bodyKits.porogi = 1;
        PlayerData.instance.SaveData();
        Do("click Career", "click Arena0", "click Competition 1", "click Start Derby", "wait 0.1");
        // The first career match opens with the arena's story, which is closed before play; after
        // the player's loss and a Restart it is not shown again.
        Assert.Contains("Story: Welcome to the Rust Coast", Screen());
        Do("click Close", "wait 0.1");
        List<CarInList> cars = GameManager.instance.carList;
        Assert.Equal(10, cars.Count);
        Assert.False(cars[0].isBot);
        // There are nine bots, all of class derbu, each starting at 1000 HP, and the label Bot i
        // carries the name of car i.
        Assert.All(cars.Skip(1), car => Assert.True(car.isBot && car.carClass == CarClass.derbu));
        Assert.Equal("HP: 1410/1410", Line("HP"));
        Assert.Equal("Bot9: 1000/1000", Line("Bot9"));
        for (int i = 1; i <= 9; i++)
            Assert.Equal($"Bot{i}Name: {cars[i].name}", Line($"Bot{i}Name"));
        Assert.Contains("kit Left1 Right1", Screen().Split('\n').First(l => l.StartsWith("car 0 ")));
        // This competition runs in Bomb mode, with the bomb parented to exactly one car.
        Assert.Equal(ModeType.Bomb, GameManager.instance.ManagerMode.CurrentMode);
        Assert.Single(Cars, car => Object.FindObjectOfType<Bomb>().transform.parent == car.transform);
        Cars[0].TakeDamage(5000, DitalsHolder.Storona.Front);
        Do("wait 2", "click Restart", "wait 0.1");
        Assert.DoesNotContain("Story:", Screen());
    }

    [Fact]
    public void ARamAboveSpeedFiveDealsDamageThrowsDebrisAndPassesTheBomb()
    {
        Career();
        // A rear ram at speed 20 takes 190 from a 1000 HP bot, throws out three debris pieces and
        // gives the attacker aggro 2.
        Do("ram 0 3 20 rear");
        Assert.Equal("Bot3: 810/1000", Line("Bot3"));
        Assert.Equal(3, GameManager.instance.elementManagerScript.elementMass.Count(piece => piece.activeSelf));
        Assert.Equal(2, GameManager.instance.carList[0].aggro);
        // After the 1.1 s cooldown a ram at speed 4 deals nothing, because it is not above 5.
        Do("wait 1.1", "ram 0 3 4 rear");
        Assert.Equal(810, Cars[3].curretHP);
        Bomb bomb = Object.FindObjectOfType<Bomb>();
        int carrier = Array.FindIndex(Cars, car => bomb.transform.parent == car.transform);
        // The carrier rams 5 or 6, never itself, and the bomb passes to the car it hit.
        int target = carrier == 5 ? 6 : 5;
        Do($"ram {carrier} {target} 20 front");
        Assert.Same(Cars[target].transform, bomb.transform.parent);
        // Three rounds of 190-damage rams on all nine bots still leave bot 3 at 810 - 570 = 240;
        // the last pooled debris piece is then at height 0.
        for (int round = 0; round < 3; round++)
            Do(Enumerable.Range(1, 9).Select(i => $"ram 0 {i} 20 front").Append("wait 1.1").ToArray());
        Assert.Equal(0, GameManager.instance.elementManagerScript.elementMass[^1].transform.position.y);
    }

    [Fact]
    public void EachSideHitKnocksOffThatSidesPiece()
    {
        CloseDialogs();
        BodyKits kits = PlayerData.carInformation.currentCar.bodyKits;
        // Tier 1 on front, sills and rear (bodyKits.button) makes the truck show Front1 Left1
        // Right1 Rear1.
        kits.front = kits.porogi = kits.button = 1;
        PlayerData.instance.SaveData();
        Career();
        string Player() => Screen().Split('\n').First(l => l.StartsWith("car 0 "));
        Assert.EndsWith("kit Front1 Left1 Right1 Rear1", Player());
        // Each ram on the player's rear, front, left or right removes only that side's piece, and
        // the four loose pieces end up under CarElementsHolder.
        Do("ram 1 0 20 rear");
        Assert.EndsWith("kit Front1 Left1 Right1", Player());
        Do("ram 2 0 20 front");
        Assert.EndsWith("kit Left1 Right1", Player());
        Do("ram 3 0 20 left");
        Assert.EndsWith("kit Right1", Player());
        Do("ram 4 0 20 right");
        Assert.DoesNotContain("kit", Player());
        Assert.Equal(4, GameManager.instance.CarElementsHolder.transform.childCount);
    }

    [Fact]
    public void HitDamageIsCappedAtAThirdAndLoweredByProtection()
    {
        CloseDialogs();
        PlayerData.carInformation.currentCar.ProtectUpgrade = 4;
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 4;
        PlayerData.instance.SaveData();
        // With protection level 4 and competition 5, a speed-100 ram takes 314 from the 1530 HP
        // bot, and the bot's ram back takes 403 from the player's 1000.
        Career(5);
        Do("ram 0 1 100 front");
        Assert.Equal(1530 - 314, Cars[1].curretHP);
        Do("ram 1 0 100 front");
        Assert.Equal(1000 - 403, Cars[0].curretHP);
    }

    [Fact]
    public void TheSameTargetIsHitOncePerSecond()
    {
        Career();
        // A second ram on the same target within a second does nothing (still 810), while another
        // target is hit at once; after 1.1 s the first target can be hit again: 810 - 190 = 620.
        Do("ram 0 1 20 front", "ram 0 1 20 front");
        Assert.Equal(810, Cars[1].curretHP);
        Do("ram 0 2 20 front");
        Assert.Equal(810, Cars[2].curretHP);
        Do("wait 1.1", "ram 0 1 20 front");
        Assert.Equal(620, Cars[1].curretHP);
    }

    [Fact]
    public void TheLastBotOutWinsAndThePlayerOutLoses()
    {
        Career();
        // With eight of nine bots out, the wrecked bot's label goes and no win screen shows; the
        // ninth going out brings Next after 2 s.
        for (int i = 1; i < 9; i++)
            Cars[i].TakeDamage(5000, DitalsHolder.Storona.Front);
        Assert.False(Cars[1].alive);
        Assert.Null(Line("Bot1"));
        Do("wait 2");
        Assert.False(GameManager.instance.winMenu.gameObject.activeSelf);
        Cars[9].TakeDamage(5000, DitalsHolder.Storona.Front);
        Do("wait 2");
        Assert.NotNull(Line("Next"));

        Do("click Restart", "wait 0.1");
        // Before the player goes out, bot 9 is made the bomb carrier by ramming it, unless it
        // already carries the bomb.
        int carrier = Array.FindIndex(Cars, car => Object.FindObjectOfType<Bomb>().transform.parent == car.transform);
        if (carrier != 9)
            Do($"ram {carrier} 9 20 front");
        Cars[0].TakeDamage(5000, DitalsHolder.Storona.Front);
        Do("wait 2");
        // A loss shows neither Next nor Reward, and wrecking every bot afterwards does not turn it
        // into a win.
        Assert.True(GameManager.instance.loseMenu.gameObject.activeSelf);
        Assert.Null(Line("Next"));
        Assert.Null(Line("Reward"));
        for (int i = 1; i <= 9; i++)
            Cars[i].TakeDamage(5000, DitalsHolder.Storona.Front);
        Do("wait 2");
        Assert.False(GameManager.instance.winMenu.gameObject.activeSelf);
    }

    [Fact]
    public void TheBombGoesOffOnItsCarrierAgainAndAgain()
    {
        Career();
        Bomb bomb = Object.FindObjectOfType<Bomb>();
        CarHP Carrier() => Cars.Single(car => bomb.transform.parent == car.transform);
        // A bomb held by the player is first passed to the first living bot. The carrier is alive
        // 19.5 s later and wrecked by 21.5 s, its label goes, and the bomb moves on to a living
        // car, so the second pass repeats this.
        for (int blast = 0; blast < 2; blast++)
        {
            if (!Carrier().isBot)
                Do($"ram 0 {Array.FindIndex(Cars, car => car.alive && car.isBot)} 20 front");
            CarHP carrier = Carrier();
            Do("wait 19.5");
            Assert.True(carrier.alive);
            Do("wait 2");
            Assert.False(carrier.alive);
            Assert.Null(Line($"Bot{carrier.idSlider + 1}"));
            Assert.True(Carrier().alive);
        }
    }

    [Fact]
    public void TheJetTakesOffWrecksWhatItTouchesWhileRisingAndComesBack()
    {
        CloseDialogs();
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 6;
        // With the first pack's highest level at 6, Career(1, 1) starts a match in Airplane mode.
        Career(1, 1);
        Assert.Equal(ModeType.Airplane, GameManager.instance.ManagerMode.CurrentMode);
        Airplane jet = Object.FindObjectOfType<Airplane>();
        jet.transform.rotation = Quaternion.Euler(5, 0, 0);
        // Touching car 3 before takeoff leaves it alive.
        Do("plane 3");
        Assert.True(Cars[3].alive);
        // After 13 s the jet has turned to about 90 degrees of yaw, kept its 5 degree pitch and
        // climbed above 1, and a touch now wrecks car 3.
        Do("wait 13");
        Assert.InRange(jet.transform.eulerAngles.y, 89, 91);
        Assert.InRange(jet.transform.eulerAngles.x, 4.9f, 5.1f);
        Assert.True(jet.transform.position.y > 1);
        Do("plane 3");
        Assert.False(Cars[3].alive);
        // The jet is gone 10 s later and back after another 160 s.
        Do("wait 10");
        Assert.Null(Object.FindObjectOfType<Airplane>());
        Do("wait 160");
        Assert.NotNull(Object.FindObjectOfType<Airplane>());
    }

    [Fact]
    public void WaterWrecksACarAndThePlayersLossShowsTheLoseScreen()
    {
        CloseDialogs();
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 6;
        Career(1, 1);
        // Drowning a bot wrecks it and drops carList from 10 to 9; drowning the player shows the
        // lose screen, sets timeScale to 0 and counts one deadDrowning.
        Do("drown 2");
        Assert.False(Cars[2].alive);
        Assert.Equal(9, GameManager.instance.carList.Count);
        Do("drown 0");
        Assert.True(GameManager.instance.loseMenu.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerData.achievementsDataConteiner.achievementsData[(int)AchiveEnum.deadDrowning].count);
    }

    [Fact]
    public void WinningPaysTheRewardUnlocksTheNextCompetitionAndAsksForARating()
    {
        Career();
        // A first career win pays 500 (3000 to 3500, already in PlayerPrefs) and raises the
        // highest level from 0 to 1; the next competition, won with KillAllBots, pays 750 and
        // brings the rate us prompt.
        Win();
        Assert.Equal("Reward: 500", Line("Reward"));
        Assert.Equal(3500, PlayerPrefs.GetInt("GoldCurrent"));
        Assert.Equal(1, PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel);
        Do("click Next", "wait 0.1", "click Pause", "click KillAllBots", "click Resume");
        Assert.Contains("rate us prompt", Do("wait 2"));
        Assert.Equal("Reward: 750", Line("Reward"));
    }

    [Fact]
    public void ReplayingAnOlderCompetitionPaysButUnlocksNothing()
    {
        CloseDialogs();
        // With level 3 reached, winning competition 2 pays 750 (3000 to 3750) but leaves the
        // highest level at 3, and Next sets missionLevel to 2.
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 3;
        PlayerData.instance.SaveData();
        Career(2);
        Win();
        Assert.Equal(3750, PlayerData.Gold);
        Assert.Equal(3, PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel);
        Do("click Next", "wait 0.1");
        Assert.Equal(2, PlayerData.missionLevel);
        Assert.Equal(3, PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel);
    }

    [Fact]
    public void LosingARandomMatchPaysByTheCounterAndShowsIt()
    {
        CloseDialogs();
        // A lost random match at counter 2 still pays 150, shown as the reward: 3000 to 3150.
        PlayerData.randMissionHigeLevel = 2;
        Do("click Random", "wait 0.1", "click Close", "wait 0.1");
        Cars[0].TakeDamage(5000, DitalsHolder.Storona.Front);
        Do("wait 2");
        Assert.Equal("Reward: 150", Line("Reward"));
        Assert.Equal(3150, PlayerData.Gold);
    }

    [Fact]
    public void NextAfterTheLastCompetitionGoesToTheMenu()
    {
        CloseDialogs();
        // Winning competition 10 raises the highest level to 10, and Next returns to the Menu
        // scene.
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 9;
        PlayerData.instance.SaveData();
        Career(10);
        Win();
        Do("click Next", "wait 0.1");
        Assert.Equal("Menu", Scene);
        Assert.Equal(10, PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel);
    }

    [Fact]
    public void AfterTheMatchRateUsRestartMenuAndTheNextRandomMatch()
    {
        CloseDialogs();
        // Winning random match 19 leaves the career level at 0; Next replays the same arena with
        // the counter at 20 and randomlevels[19] current, again with ten cars.
        PlayerData.randMissionHigeLevel = 19;
        Do("click Random", "wait 0.1", "click Close", "wait 0.1");
        string arena = Scene;
        Win();
        Assert.Equal(0, PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel);
        Assert.Contains("rate us prompt", Do("click RateUs"));
        Do("click Next", "wait 0.1");
        Assert.Equal(arena, Scene);
        Assert.Equal(20, PlayerData.randMissionHigeLevel);
        Assert.Same(GameManager.instance.tackManager.randomlevels[19], GameManager.instance.tackManager.CurrentLevel);
        Assert.Equal(10, GameManager.instance.carList.Count);
        Win();
        // Restart keeps the arena with every car alive again, and Menu leaves for the Menu scene.
        Do("click Restart", "wait 0.1");
        Assert.Equal(arena, Scene);
        Assert.All(Cars, car => Assert.True(car.alive));
        Win();
        Do("click Menu", "wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void PauseStopsGameTimeUntilClosedAndKillAllBotsWins()
    {
        Career();
        // Pause sets Time.timeScale to 0 and Resume sets it back to 1; KillAllBots from the pause
        // menu wrecks every bot, and the win screen shows 2 s later.
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Do("click Pause", "click KillAllBots", "wait 2");
        Assert.All(Cars.Skip(1), car => Assert.False(car.alive));
        Assert.True(GameManager.instance.winMenu.gameObject.activeSelf);
    }

    [Fact]
    public void KillAllBotsPressedAtOnceInAKittedCompetitionWins()
    {
        CloseDialogs();
        PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel = 3;
        // No wait follows Start Derby, so KillAllBots acts straight after competition 4 starts,
        // and it still wins.
        Do("click Career", "click Arena0", "click Competition 4", "click Start Derby", "click Pause", "click KillAllBots", "wait 2");
        Assert.True(GameManager.instance.winMenu.gameObject.activeSelf);
    }

    [Fact]
    public void ACountRaisedInALostCareerMatchSurvivesTheRestart()
    {
        Career();
        Bomb bomb = Object.FindObjectOfType<Bomb>();
        // The player is made the carrier and then passes the bomb to bot 1 by ramming it, which
        // counts one giveBomb; the count is still 1 after the loss and restart.
        if (bomb.transform.parent != Cars[0].transform)
            Do($"ram {Array.FindIndex(Cars, car => bomb.transform.parent == car.transform)} 0 20 front");
        Do("ram 0 1 20 front");
        Cars[0].TakeDamage(5000, DitalsHolder.Storona.Front);
        Do("wait 2", "click Restart", "wait 0.1");
        Assert.Equal(1, PlayerData.achievementsDataConteiner.achievementsData[(int)AchiveEnum.giveBomb].count);
    }

    [Fact]
    public void NameLabelsFaceTheCameraAndVelocityJumpsAreSmoothed()
    {
        Career();
        Transform camera = GameManager.instance.RCCcamGO.transform;
        // After 0.7 s the name label of car 4 faces the same way as the camera turned to (20, 70,
        // 0).
        camera.rotation = Quaternion.Euler(20, 70, 0);
        Do("wait 0.7");
        Assert.True(Vector3.Distance(camera.forward, Cars[4].nameText.transform.forward) < 0.01f);
        Rigidbody body = Cars[5].GetComponent<Rigidbody>();
        // A jump to 10 in velocity is zeroed within 0.02 s, while a small 0.4 is only scaled by
        // 0.9975 over the same time.
        body.velocity = new Vector3(0, 0, 10);
        Do("wait 0.02");
        Assert.Equal(0, body.velocity.magnitude);
        body.velocity = new Vector3(0, 0, 0.4f);
        Do("wait 0.02");
        Assert.Equal(0.4f * 0.9975f, body.velocity.z, 4);
    }
}
