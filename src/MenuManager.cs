/*
 * Central menu controller, reached through the static instance property by GarageManager,
 * LevelPackMenu and the other menu scripts. It swaps between the main and garage cameras, stores
 * the class picked in the menu and shows its name and image, and selects a map pack. Career and
 * random matches load an arena scene chosen by PlayerData.missionPack, with 0 giving Port and any
 * other value Deck. Random matches also pick the pack and a random car before saving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    static MenuManager _instance = null;

    public GameObject mainCamera;
    public GameObject garageCamera;
    public AudioManagerMenu audioManagerMenu;
    public LevelPackMenu levelPackMenu;
    public GarageManager garageManager;
    public GameObject LoadingImage;

    public CarClass curretCarClassSelekt;

    public Sprite[] carSprites;
    public Image carImageinMaps;
    public Image carimageInLevels;
    public Text CarNameInLevels;
    public Text CarnameInMaps;

    public Text MapNameInLevels;
    public Image mapInLevelsImage;
    public Sprite map0;
    public Sprite map1;

    /// <summary>
    /// The instance is looked up with FindObjectOfType on first use and then cached. Unity reports
    /// a destroyed object as equal to null, so after a scene change the next access searches again.
    /// </summary>
    public static MenuManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuManager>();
            }

            return _instance;
        }
    }

    public void OnGarageCam(bool toGarage)
    {
        mainCamera.SetActive(!toGarage);
        garageCamera.SetActive(toGarage);
    }
    public void ActivateGarage(bool StartMission)
    {
        OnGarageCam(true);

        // The class picked in the menu is passed in, so the garage opens on that class.
        garageManager.ShowGarage(curretCarClassSelekt,StartMission);
    }

    public void Loadlevel()
    {
        LoadingImage.SetActive(true);
        Debug.Log(PlayerData.missionPack);
        Time.timeScale = 1;
        if (PlayerData.missionPack == 0)
        {
            SceneManager.LoadScene("Port");
        }
        else
        {
            SceneManager.LoadScene("Deck");
        }
    }
    public void RandomMission()
    {
        PlayerData.instance.missionType = MissionType.random;
        // The cast truncates a value in [0, 1.5): values below 1 give pack 0 and the rest give
        // pack 1, so Port comes up about two thirds of the time.
        PlayerData.missionPack = (int)Random.RandomRange(0.0f, 1.5f);
        SetRandCar();
        PlayerData.instance.SaveData();
        Loadlevel();
    }

    private void SetRandCar()
    {
        // The old current car is cleared before a random one is set.
        PlayerData.carInformation.ClearCurrent();
        PlayerData.carInformation.SetRandomCar();
    }
    /// <summary>
    /// Only sets the mission type to random and saves; it loads nothing.
    /// </summary>
    public void SetSoloMissions()
    {
        PlayerData.instance.missionType = MissionType.random;
        PlayerData.instance.SaveData();
    }

    /// <summary>
    /// Values 0, 1 and 2 map to the three classes and to the same index in carSprites; any other
    /// value changes nothing.
    /// </summary>
    public void SetCarType(int curretCarClassSelektInt)
    {
       
        switch (curretCarClassSelektInt)
        {
            case 0:
                {
                    curretCarClassSelekt = CarClass.derbu;
                    carImageinMaps.sprite = carSprites[0];
                    carimageInLevels.sprite = carSprites[0];
                    CarNameInLevels.text = "Thrasher Truck";
                    CarnameInMaps.text = "Thrasher Truck";
                    break;
                }
            case 1:
                {
                    curretCarClassSelekt = CarClass.monsterTrack;
                    carImageinMaps.sprite = carSprites[1];
                    carimageInLevels.sprite = carSprites[1];
                    CarNameInLevels.text = "Monster Trucks";
                    CarnameInMaps.text = "Monster Trucks";
                    break;
                }
            case 2:
                {
                    curretCarClassSelekt = CarClass.tracks;
                    carImageinMaps.sprite = carSprites[2];
                    carimageInLevels.sprite = carSprites[2];
                    CarNameInLevels.text = "Derby Trucks";
                    CarnameInMaps.text = "Derby Trucks";
                    break;
                }
        }
    }

    public void SelectMap(int n)
    {
        
        // ShowLevels runs first; it rebuilds the buttons and records the pack. Only maps 0 and 1
        // get an image and a name.
        levelPackMenu.ShowLevels(n);
        switch (n)
        {
            case 0:
                {
                    mapInLevelsImage.sprite = map0;
                    MapNameInLevels.text = "Coliseum Arena";
                    break;
                }
            case 1:
                {
                    mapInLevelsImage.sprite = map1;
                    MapNameInLevels.text = "USS “Battlefield“";
                    break;
                }
        }
    }
}
