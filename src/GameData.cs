/*
 * Serializable snapshot that PlayerData writes to and reads from its binary save file with
 * BinaryFormatter.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    public CarType currentCar;
    public int steeringType;
    public bool menuSteeringChoose;
    public bool isLoadedFromGame;
    public int missionLevel;
    public int missionPack;
    public int randMissionHigeLevel;
    /// <summary>
    /// Arrays whose entries are the assets' own objects, copied from their lists on save.
    /// </summary>
    public CarPackInfo[]  carsPack;
    public MissionType missionType;
    public LevelPackInfo[] levelPackInfo;
    public StorySave storySave;
    public AchievementsData[] achievementsData;
}
