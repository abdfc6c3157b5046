using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the achievement list. PlayerData loads it from Resources/Data and overwrites the
/// list from the save file.
/// </summary>
[CreateAssetMenu(fileName = "AchievementsDataConteiner", menuName = "Data/AchievementsDataConteiner")]
public class AchievementsDataConteiner : ScriptableObject
{
    public List<AchievementsData> achievementsData;

    /// <summary>
    /// Raises the count of an entry counted in the match and saves at once, since a lost match
    /// saves nothing else and the next scene reloads the save. The list is in AchiveEnum order.
    /// </summary>
    public void Count(AchiveEnum achive)
    {
        achievementsData[(int)achive].count++;
        PlayerData.instance.SaveData();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

/// <summary>
/// One achievement entry. It is serialized into the binary save, so it must stay on the
/// SaveDataBinder allow-list.
/// </summary>
[System.Serializable]
public class AchievementsData
{
    public int reward;
    public bool gotReward;
    public bool itsGot;
    public AchiveEnum achiveEnum;
    public string name;
    public int count;
    public int toDo;
}
