using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement row in the menu, with a setter for each state.
/// </summary>
public class AhiveInMenu : MonoBehaviour {

    public Text text;
    AchievementsData data;

    public void SetGotRew(AchievementsData AD)
    {
        data = AD;
        text.text = AD.name + ": reward taken";
    }
    public void SetGot(AchievementsData AD)
    {
        data = AD;
        text.text = AD.name + ": reward ready, " + AD.reward;
    }
    public void SetToDO(AchievementsData AD)
    {
        data = AD;
        text.text = AD.name + ": " + AD.count + "/" + AD.toDo;
    }

    /// <summary>
    /// The row's button: a ready reward is paid into gold once; on any other row it does nothing.
    /// </summary>
    public void TakeReward()
    {
        if (data != null && data.itsGot && !data.gotReward)
        {
            PlayerData.Gold += data.reward;
            data.gotReward = true;
            PlayerData.instance.SaveData();
            SetGotRew(data);
        }
    }
}
