/*
 * Shows each saved achievement on its menu row as taken, ready or in progress, recomputing
 * progress from the garage's car data for some kinds. RefreshAchivments walks PlayerData's
 * achievement list in order and hands each entry to the AhiveInMenu row at the same index. The row
 * then draws the entry's name, count and reward. The achievement list is read from static
 * PlayerData and changed in place; this class does not save it.
 */
using System.Linq;
using UnityEngine;

public class AchievementsManager : ScriptableObject
{

    public AhiveInMenu[] AhiveInMenu;
    

    public void ShowAchivments()
    {
       
    }
    /// <summary>
    /// Assumes the AhiveInMenu array has at least as many entries as the saved achievements,
    /// matched by index. The entries the save already shows are counted from the trucks; the
    /// others are counted in the match. An entry whose count reaches toDo is earned.
    /// </summary>
    public void RefreshAchivments()
    {
        // All cars of every class are flattened into one array, which the per-car cases below
        // read.
        CarInfo[] cars = PlayerData.carInformation.carInfoPack.SelectMany(p => p.carInfo).ToArray();
        for (int i = 0; i < PlayerData.achievementsDataConteiner.achievementsData.Count; i++ )
        {
          AchievementsData  d = PlayerData.achievementsDataConteiner.achievementsData[i];
            AhiveInMenu row = AhiveInMenu[i];
            // A taken reward is checked before itsGot because TakeReward only pays when itsGot is
            // already true, so a taken entry has both flags set.
            if (d.gotReward)
            {
                row.SetGotRew(d);
                continue;
            }
            if (d.itsGot)
            {
                row.SetGot(d);
                continue;
            }

            switch (d.achiveEnum)
            {
                case AchiveEnum.buyPoOneCar:
                    {
                        // This counts classes with at least one bought car, not cars: two bought
                        // cars in one pack and one in another give 2.
                        d.count = PlayerData.carInformation.carInfoPack.Count(p => p.carInfo.Any(c => c.Bought));
                        break;
                    }
                case AchiveEnum.buyBodyKits:
                    {
                        // This counts kit pieces rather than cars: a car with front 1, porogi 2
                        // and button 0 adds 3.
                        d.count = cars.Sum(c => c.bodyKits.front + c.bodyKits.porogi + c.bodyKits.button);
                        break;
                    }
                case AchiveEnum.allTrechCar:
                    {
                        d.count = PlayerData.carInformation.GetCarPack(CarClass.tracks).carInfo.Count(c => c.Bought);
                        break;
                    }
                case AchiveEnum.oneUpto20:
                    {
                        // A car counts once however many of its five upgrades reach 20.
                        d.count = cars.Count(c => Upgrades(c).Any(u => u >= 20));
                        break;

                    }
                // These kinds are not recomputed here, so their count keeps what other code
                // stored; WaterCollider, for one, reports deadDrowning through
                // achievementsDataConteiner.Count.
                case AchiveEnum.winsTrech:
                    {
                        break;
                    }
                case AchiveEnum.winsMonster:
                    {
                        break;
                    }
                case AchiveEnum.giveBomb:
                    {
                        break;
                    }
                case AchiveEnum.allUp10:
                    {
                        // This takes the best single car's number of upgrades at 10 or more, from
                        // 0 to 5. Upgrades of 10, 12, 3, 10 and 9 give 3. Max throws on an empty
                        // sequence, so at least one car must exist.
                        d.count = cars.Max(c => Upgrades(c).Count(u => u >= 10));
                        break;
                    }
                case AchiveEnum.kill99enemy:
                    {
                        break;
                    }
                case AchiveEnum.deadDrowning:
                    {
                        break;
                    }

            }
            // itsGot is set in memory here; this method does not save it.
            if (d.count >= d.toDo)
            {
                d.itsGot = true;
                row.SetGot(d);
            }
            else
            {
                row.SetToDO(d);
            }
        }
        
    }

    /// <summary>
    /// The five upgrade levels of a car, used by the upgrade-based achievements.
    /// </summary>
    static int[] Upgrades(CarInfo car)
    {
        return new[] { car.DMGUpgrade, car.EngineUpgrade, car.HPUpgrade, car.ProtectUpgrade, car.SteerUpgrade };
    }
}
