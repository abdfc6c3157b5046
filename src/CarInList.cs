using UnityEngine;

/// <summary>
/// A car's entry in GameManager.carList: its object, health, aggro and what it is.
/// </summary>
public class CarInList
{
    public GameObject GO;
    public CarHP carHP;
    public int aggro;
    public bool isBot;
    public CarClass carClass;
    public CarType carType;
    public string name;

    public CarInList(GameObject GO, CarHP carHP, int aggro, bool isBot, CarClass carClass, CarType carType)
    {
        this.GO = GO;
        this.carHP = carHP;
        this.aggro = aggro;
        this.isBot = isBot;
        this.carClass = carClass;
        this.carType = carType;
    }
}
