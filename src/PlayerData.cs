/*
 * Keeps the player's progress on one persistent object and moves it between the data assets and
 * storage. Awake loads three ScriptableObject assets into static fields, then LoadData reads gold
 * from PlayerPrefs and everything else from a BinaryFormatter file under persistentDataPath,
 * putting the loaded lists in place of the assets' own. SaveData writes both stores, and other
 * classes call it after each change. The PlayerPrefs key "GoldCurrent" is what marks that a save
 * exists, and a SerializationBinder limits deserialization to the save's own types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later one destroys itself.
    /// </summary>
    public static PlayerData instance;

    public static CarInformation carInformation;
    public static LevelPackInformation levelPackInformation;
    public static AchievementsDataConteiner achievementsDataConteiner;

    public static int steeringType;
    public static bool menuSteeringChoose;
    public static int missionLevel;
    public static int missionPack;
    public static int randMissionHigeLevel;

    public MissionType missionType;
    public static Action OnGoldChanged;

    public static StorySave storySave;

    private string savePath = "/playerDatav0_1.dat";

    /// <summary>
    /// Stored in PlayerPrefs, not in the binary file.
    /// </summary>
    private static int gold;

    public static int Gold
    {
        get => gold;
        // Each change through Gold notifies OnGoldChanged; loading assigns the field directly, so
        // no event fires then.
        set
        {
            gold = value;
            OnGoldChanged?.Invoke();
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            // Keeps this object across scene loads so the static data has one owner.
            DontDestroyOnLoad(gameObject);
            instance = this;
            carInformation = Resources.Load<CarInformation>("Data/CarInfo");
            levelPackInformation = Resources.Load<LevelPackInformation>("Data/level_pack_information");
            achievementsDataConteiner = Resources.Load<AchievementsDataConteiner>("Data/AchievementsDataConteiner");

            storySave = new StorySave();
            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

    }

    public void LoadData()
    {
        // Without the gold key any existing file is ignored and a fresh save is written.
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadDefault();
           
            
        }
        else
        {
            gold = PlayerPrefs.GetInt("GoldCurrent");
            LoadBinaryFile();
        }


    }

    private void LoadDefault()
    {
        // Debug builds start with far more gold.
        gold = Debug.isDebugBuild ? 100500000 : 3000;
        menuSteeringChoose = false;

        Initialize();
        SaveData();
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);
        PlayerPrefs.Save();

        SaveToBinaryFile();

    }

    void OnApplicationQuit()
    {
        // Saves on quit as well.
        SaveData();
    }

    public void SetSteeringType(int type)
    {
        steeringType = type;
        instance.SaveData();
    }

    [ContextMenu("Clear")]
    public void ClearData()
    {
        // Deletes the gold key too, so the next LoadData also starts fresh.
        PlayerPrefs.DeleteAll();
        carInformation.Clear();
        levelPackInformation.Clear();
        LoadDefault();
    }

    /// <summary>
    /// Сохранение данных в файл
    /// </summary>
    private void SaveToBinaryFile()
    {
        // File.Create overwrites any earlier save.
        using (FileStream file = File.Create(Application.persistentDataPath + savePath))
        {
            BinaryFormatter binary = new BinaryFormatter();
            // currentCar is always written as derby1 and is not read back; the current car travels
            // in the pack flags.
            GameData data = new GameData()
            {
                steeringType = steeringType,
                missionLevel = PlayerData.missionLevel,
                missionPack = PlayerData.missionPack,
                randMissionHigeLevel = PlayerData.randMissionHigeLevel,
                missionType = missionType,
                storySave = storySave,
                menuSteeringChoose = PlayerData.menuSteeringChoose,
                carsPack = carInformation.carInfoPack.ToArray(),
                levelPackInfo = levelPackInformation.levelPackInfo.ToArray(),
                achievementsData = achievementsDataConteiner.achievementsData.ToArray(),
                currentCar = CarType.derby1
            };

            binary.Serialize(file, data);
        }
    }

    /// <summary>
    /// Загрузка данных из файла
    /// </summary>
    private void LoadBinaryFile()
    {
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            using (FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.Open))
            {
                BinaryFormatter binary = new BinaryFormatter();
                // Set before Deserialize, so every type named in the file passes through
                // BindToType.
                binary.Binder = new SaveDataBinder();
                GameData data = (GameData)binary.Deserialize(file);

                steeringType = data.steeringType;
                missionLevel = data.missionLevel;
                missionPack = data.missionPack;
                randMissionHigeLevel = data.randMissionHigeLevel;
                // The assets get new lists holding the loaded objects in place of the entries they
                // held.
                levelPackInformation.levelPackInfo = new List<LevelPackInfo>( data.levelPackInfo);
                storySave = data.storySave;
                menuSteeringChoose = data.menuSteeringChoose;
                carInformation.carInfoPack = new List<CarPackInfo>(data.carsPack);
                missionType = data.missionType;
                achievementsDataConteiner.achievementsData = new List<AchievementsData>(data.achievementsData);
            }
        }
        else
        {
            // Gold key present but no file: the progress fields reset, the assets keep their
            // current entries, and a file is written from them.
            Initialize();
            SaveToBinaryFile();
        }
    }

    /// <summary>
    /// Sets the saved state that the assets don't hold to a new game's.
    /// </summary>
    private void Initialize()
    {
        storySave = new StorySave();
        missionLevel = 0;
        missionPack = 0;
        randMissionHigeLevel = 0;
        missionType = MissionType.random;
    }

    /// <summary>
    /// Разрешает при загрузке только типы сохранения
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Lists each type the save holds, arrays and List&lt;CarInfo&gt; included, since
        /// BinaryFormatter asks for each one by name.
        /// </summary>
        private static readonly HashSet<Type> allowedTypes = new HashSet<Type>
        {
            typeof(GameData), typeof(StorySave),
            typeof(CarPackInfo), typeof(CarPackInfo[]),
            typeof(CarInfo), typeof(CarInfo[]), typeof(List<CarInfo>), typeof(BodyKits),
            typeof(LevelPackInfo), typeof(LevelPackInfo[]),
            typeof(AchievementsData), typeof(AchievementsData[]),
            typeof(CarType), typeof(CarClass), typeof(CarNameEbobo), typeof(MissionType), typeof(AchiveEnum)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the name without throwing; an unknown or unlisted type then fails the whole
            // load with SerializationException.
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !allowedTypes.Contains(type))
                throw new SerializationException("Unexpected type in save file: " + typeName);
            return type;
        }
    }
}
