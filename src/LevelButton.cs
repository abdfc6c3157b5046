using UnityEngine;

public class LevelButton : MonoBehaviour {

    public int mission;
    public int pack;

    /// <summary>
    /// Saves which competition and pack were picked, as a career match; the button's click
    /// listener then opens the garage.
    /// </summary>
    public void CkickLevelButton()
    {
        PlayerData.missionLevel = mission;
        PlayerData.missionPack = pack;
        PlayerData.instance.missionType = MissionType.carrer;
        PlayerData.instance.SaveData();

        
    }
}
