using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health of a car in a match, on its root beside PlayerAttak, DitalsHolder and the controller. At
/// 0 HP the car is wrecked; in bomb mode it may carry the bomb.
/// </summary>
public class CarHP : MonoBehaviour
{
    public CarNameEbobo carNameEbobo;
    public bool isBot;
    public bool alive;
    public int maxHP;
    public int curretHP;
    public int idSlider;
    public Text nameText;

    CarInList carInList;
    float protection;
    Bomb bomb;

    public void StartCar(int hp, int damage, int engine, int steering, float protection, CarInList carInList, BodyKits bodyKits)
    {
        this.carInList = carInList;
        isBot = carInList.isBot;
        alive = true;
        maxHP = hp;
        curretHP = hp;
        this.protection = protection;
        PlayerAttak attak = GetComponentInChildren<PlayerAttak>();
        attak.carSelfinList = carInList;
        attak.Initialize(damage);
        GetComponent<DitalsHolder>().SetUPElements(bodyKits);
        RCCCarControllerV2 controller = GetComponent<RCCCarControllerV2>();
        controller.engineTorque = engine;
        controller.steerAngle = steering;
        if (!isBot)
        {
            GameManager.instance.SetPlayerHPBar(maxHP, curretHP);
        }
    }

    /// <summary>
    /// Protection lowers the damage as a percent, never below 0; the piece on the side hit falls
    /// off.
    /// </summary>
    public void TakeDamage(int damage, DitalsHolder.Storona storona)
    {
        if (!alive)
            return;
        curretHP -= (int)Mathf.Clamp(damage * (1 - protection / 100f), 0, damage);
        ShowHP();
        GetComponent<DitalsHolder>().DesroySameElement(storona);
        if (curretHP <= 0)
        {
            KillCar();
        }
    }

    /// <summary>
    /// Runs once; the wreck's bar goes to 0, and a wreck still carrying the bomb hands it to a
    /// random live car.
    /// </summary>
    public void KillCar()
    {
        if (!alive)
            return;
        alive = false;
        curretHP = 0;
        ShowHP();
        if (isBot)
        {
            PlayerData.achievementsDataConteiner.Count(AchiveEnum.kill99enemy);
        }
        GameManager.instance.RemoveFromList(isBot, carInList);
        GameManager.instance.ManagerMode.PlayerDeathAction?.Invoke(this);
        if (HasBomb())
        {
            DropBomb();
            GameManager.instance.ManagerMode.BombMode.GetRandomBombAction?.Invoke();
        }
    }

    public void GetBomb(Bomb bomb)
    {
        this.bomb = bomb;
        bomb.transform.SetParent(transform);
        bomb.transform.localPosition = Vector3.up;
        bomb.BombBoWAction -= BombBoW;
        bomb.BombBoWAction += BombBoW;
    }

    public void TransferBomb(CarHP other)
    {
        if (HasBomb())
        {
            DropBomb();
            GameManager.instance.ManagerMode.BombMode.GetBombAction?.Invoke(other);
            if (!isBot)
            {
                PlayerData.achievementsDataConteiner.Count(AchiveEnum.giveBomb);
            }
        }
    }

    public void SetName(string name)
    {
        nameText.text = name;
    }

    /// <summary>
    /// A bot's bar hides at 0.
    /// </summary>
    void ShowHP()
    {
        if (isBot)
        {
            GameManager.instance.ChengeSliderValiue(idSlider, curretHP);
        }
        else
        {
            GameManager.instance.SetPlayerHPBar(maxHP, curretHP);
        }
    }

    bool HasBomb()
    {
        return bomb != null && bomb.transform.parent == transform;
    }

    void DropBomb()
    {
        bomb.BombBoWAction -= BombBoW;
        bomb = null;
    }

    /// <summary>
    /// The carrier when the bomb goes off is wrecked. ModeBomb's handler runs first and has
    /// handed the bomb on, so KillCar passes it again only if it came back to this car.
    /// </summary>
    void BombBoW()
    {
        bomb.BombBoWAction -= BombBoW;
        KillCar();
    }
}
