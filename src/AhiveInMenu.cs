using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement row in the menu, with a setter for each state.
/// </summary>
public class AhiveInMenu : MonoBehaviour {

    public Text text;

    public void SetGotRew(AchievementsData AD)
    {
        text.text = AD.name + ": reward taken";
    }
    public void SetGot(AchievementsData AD)
    {
        text.text = AD.name + ": reward ready, " + AD.reward;
    }
    public void SetToDO(AchievementsData AD)
    {
        text.text = AD.name + ": " + AD.count + "/" + AD.toDo;
    }
}
