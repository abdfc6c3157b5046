/*
 * Turns the menu camera at speed degrees per second while outside the garage, and eases it toward
 * a fixed yaw of -75 degrees inside it.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {
    public float speed;
    Quaternion rightTurn;
    public bool inGarage;
    
    public void InGarage(bool inGarage)
    {
        this.inGarage = inGarage;
        if (inGarage)
        {
            speed = 70;
        }
        else
        {
            speed = 30;
        }
    }
    void Update()
    {
        
        if (!inGarage)
        {

            // Scaling by deltaTime makes the turn rate independent of frame rate.
            rightTurn = Quaternion.Euler(0f, Time.deltaTime * speed, 0f);
            transform.rotation = transform.rotation * rightTurn;
        }
        else
        {
            Quaternion target = Quaternion.Euler(0, -75, 0);
            // Each frame closes a share of the remaining angle, so the turn slows as it nears the
            // target.
            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 5.0f);        
        }


    }

}
