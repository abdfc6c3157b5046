/*
 * A trigger volume that drowns cars: any car entering it is killed, and for the player the
 * deadDrowning achievement is also counted and the lose menu is shown.
 */
using UnityEngine;

public class WaterCollider : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        // Only the entering collider's own object is searched, so CarHP must sit on the same
        // object as the collider.
        CarHP HPScr = other.GetComponent<CarHP>();
        if (HPScr == null)
        {
            return;
        }
        else
        {
            if (HPScr.isBot)
            {
                HPScr.KillCar();
            }
            else
            {
                // The drowning is counted before the car is killed and the lose menu opens.
                PlayerData.achievementsDataConteiner.Count(AchiveEnum.deadDrowning);
                HPScr.KillCar();
                GameManager.instance.loseMenu.Display();
            }
        }
    }
}
