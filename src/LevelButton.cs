using UnityEngine;

public class LevelButton : MonoBehaviour {

    public int mission;
    public int pack;

    /// <summary>
    /// Saves which competition and pack were picked; the button's click listener then opens the
    /// garage.
    /// </summary>
    public void CkickLevelButton()
    {
        PlayerData.missionLevel = mission;
        PlayerData.missionPack = pack;
        PlayerData.instance.SaveData();

        
    }
}
