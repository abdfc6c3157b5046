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
