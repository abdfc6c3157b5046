/*
 * Lists the level packs, each with its scene and the highest level reached; PlayerData saves this
 * list and puts the loaded one in its place.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LeveLPackInformation", menuName = "Data/LeveLPackInformation")]
public class LevelPackInformation : ScriptableObject
{
    public List<LevelPackInfo> levelPackInfo;

    public LevelPackInfo CurrentLevelPackInfo
    {
        get
        {
            // Indexed by PlayerData.missionPack, which must lie within the list.
            return levelPackInfo[PlayerData.missionPack];
        }
    }

    public void Clear()
    {
        for (int i = 0; i < levelPackInfo.Count; i++)
        {
            levelPackInfo[i].currentHighestLevel = 0;
        }
    }

}

[System.Serializable]
public class LevelPackInfo
{
    public string SceneName;
    /// <summary>
    /// A private field with no SerializeField: Unity doesn't keep it in the asset, but
    /// BinaryFormatter writes it to the save file.
    /// </summary>
    private int _currentHighestLevel;
    public int currentHighestLevel
    {
        get => _currentHighestLevel;
        set => _currentHighestLevel = value;
    }
    public int highestLevel;
}
