// Stand-in for the vehicle controller asset (RCC): the fields the game's scripts set on a car and
// on the camera. It drives nothing; there is no physics in this host.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public float engineTorque;
    public float steerAngle;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
