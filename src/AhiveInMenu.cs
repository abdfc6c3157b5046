using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement row in the menu, with a setter for each state.
/// </summary>
public class AhiveInMenu : MonoBehaviour {

    public void SetGotRew(AchievementsData AD)
    {
        
    }
    public void SetGot(AchievementsData AD)
    {
       
    }
    public void SetToDO(AchievementsData AD)
    {

       
    }
}
