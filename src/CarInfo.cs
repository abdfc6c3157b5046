/*
 * Holds the car catalogue as a ScriptableObject: packs grouped by CarClass, each holding CarInfo
 * entries with price, ownership, base stats, upgrade levels and body kit tiers. The current car is
 * marked by two flags, curretClass on a pack and current on a car, and the lookups read the class
 * flag first, then the car flag. PlayerData writes the pack list into its save file and puts the
 * loaded list in its place, so edits made here reach disk only through PlayerData.SaveData.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "CarInfo", menuName = "Data/CarInfo")]
public class CarInformation : ScriptableObject
{
    public List <CarPackInfo> carInfoPack;

    /// <summary>
    /// Возвращает информацию об машине по её типу и классу
    /// </summary>
    public CarInfo GetCarOfType(CarType type, CarClass carClass)
    {
        // Takes the first pack of the class, then the first car of the type inside it, so a pack
        // of that class is expected to exist.
        return carInfoPack.FirstOrDefault(car => car.carClass == carClass).carInfo.FirstOrDefault(car => car.type == type);
    }

    /// <summary>
    /// Возвращает CarPackInfo по определённому классу
    /// </summary>
    public CarPackInfo GetCarPack(CarClass carClass)
    {
        // Returns null when no pack has the class.
        return carInfoPack.FirstOrDefault(car => car.carClass == carClass);
    }

    public CarInfo currentCar
    {
        get
        {
            // Every pack's Clear flags its own first car as current, so curretClass is what
            // chooses the pack here; the first flagged pack wins.
            return carInfoPack.FirstOrDefault(car => car.curretClass == true).carInfo.FirstOrDefault(car => car.current == true);
        }
    }

    public CarClass curCarClass
    {
        get
        {
            return carInfoPack.FirstOrDefault(car => car.curretClass == true).carClass;
        }
    }

    /// <summary>
    /// Полная очистка
    /// </summary>
    public void Clear()
    {
        // Resets each pack through CarPackInfo.Clear, which leaves every pack's first car flagged
        // current.
        foreach (var car in carInfoPack)
        {
            car.Clear();
        }
    }
    /// <summary>
    /// Очистка текущей машины
    /// </summary>
    public void ClearCurrent()
    {
        foreach (var car in carInfoPack)
        {
            // Clears both levels of flags, since currentCar looks up the class first and the car
            // second.
            car.curretClass = false;
            for (int i = 0; i < car.carInfo.Count; i++)
            {
                car.carInfo[i].current = false;
            }
        }
    }

    /// <summary>
    /// Ставит рандомную машину как текущую
    /// </summary>
    public void SetRandomCar()
    {
        bool isCarSelected = false;
        // Repeats whole passes until a pick is made, so it returns only once some car is bought.
        while (!isCarSelected)
        {
            foreach (var carClass in carInfoPack)
            {
                for (int i = 0; i < carClass.carInfo.Count; i++)
                {
                    // RandomRange(0, 100) gives 0 to 99, and only 81 to 99 pass, a 19 in 100
                    // chance per bought car per pass; after the first hit, !isCarSelected skips
                    // every later car.
                    if (carClass.carInfo[i].Bought && !isCarSelected && Random.RandomRange(0, 100) > 80)
                    {
                        isCarSelected = true;
                        carClass.carInfo[i].current = true;
                        carClass.curretClass = true;
                    }
                }
            }
        }
    }
}

/// <summary>
/// One class's cars, saved whole in GameData.carsPack.
/// </summary>
[System.Serializable]
public class CarPackInfo
{
    public List<CarInfo> carInfo;
    /// <summary>
    /// Marks this pack as the current class for CarInformation.currentCar and curCarClass.
    /// </summary>
    public bool curretClass;
    public CarClass carClass;

    /// <summary>
    /// Resets ownership, upgrades and kits. Only the first car of derbu stays owned, and the
    /// first car of every class is flagged current. Requires at least one car in the list.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < carInfo.Count; i++)
        {
            carInfo[i].Bought = false;
            carInfo[i].current = false;

            carInfo[i].EngineUpgrade = 0;
            carInfo[i].HPUpgrade= 0;
            carInfo[i].SteerUpgrade = 0;
            carInfo[i].ProtectUpgrade= 0;
            carInfo[i].DMGUpgrade=0;
            carInfo[i].bodyKits.front = 0;
            carInfo[i].bodyKits.button =0;
                carInfo[i].bodyKits.porogi = 0;
        }

        // Runs once, for index 0.
        for (int i = 0; i < 1; i++)
        {

            if (carClass == CarClass.derbu)
            {
                carInfo[i].Bought = true;
            }
        }
        // Set in every class, not only derbu, so CarInformation.currentCar still needs curretClass
        // to choose among the packs.
        carInfo[0].current = true;

    }

    /// <summary>
    /// Null when no car in this pack has the type.
    /// </summary>
    public CarInfo GetCarOfType(CarType type)
    {
        return carInfo.FirstOrDefault(car => car.type == type);
    }

    public CarInfo currentCar
    {
        get
        {
            return carInfo.FirstOrDefault(car => car.current == true);
        }
    }

    /// <summary>
    /// Очистка информации об текущей машине
    /// </summary>
    public void ClearCurrent()
    {
        for (int i = 0; i < carInfo.Count; i++)
        {
            carInfo[i].current = false;
        }
    }
}

[System.Serializable]
public class CarInfo
{
    public string name;

    public CarType type;
    public CarNameEbobo carNameEbobo;
    /// <summary>
    /// Private but kept in the asset by SerializeField; read and written through Price.
    /// </summary>
    [SerializeField] private int priсe;
    public bool current;
    [SerializeField] private bool bought;

    /// <summary>
    /// Tiers 0 to 3 per slot, bought in UpgradeManager and added into the stats it shows.
    /// </summary>
    [SerializeField] public BodyKits bodyKits;

    /// <summary>
    /// Base stats; UpgradeManager adds upgrade levels and kit tiers on top of these for display.
    /// </summary>
    public int engineOriginal;
    public int steerOriginal;
    public int dmgOriginal;
    public int hpOriginal;
    public int protectOriginal;
    /// <summary>
    /// Upgrade levels, held from 0 to 20 by UpgradeManager; the next level costs level*50+150 gold.
    /// </summary>
    [SerializeField] private int engineUpgrade;
    [SerializeField] private int steerUpgrade;
    [SerializeField] private int hpUpgrade;
    [SerializeField] private int protectUpgrade;
    [SerializeField] private int dmgUpgrade;

    public int Price { get => priсe; set => priсe = value; }
    public bool Bought { get => bought; set => bought = value; }
    public int EngineUpgrade { get => engineUpgrade; set => engineUpgrade = value; }
    public int SteerUpgrade { get => steerUpgrade; set => steerUpgrade = value; }
    public int DMGUpgrade { get => dmgUpgrade; set => dmgUpgrade = value; }
    public int HPUpgrade { get => hpUpgrade; set => hpUpgrade = value; }
    public int ProtectUpgrade { get => protectUpgrade; set => protectUpgrade = value; }
}

[System.Serializable]
public class BodyKits
{
    public int front;
    public int button;
    public int porogi;
}
