/*
 * A garage car model tagged with its type; Active shows it, and CarsInScnens.offAll hides it.
 */
using UnityEngine;
public class CarInMenu : MonoBehaviour {

    public GameObject self;
    public CarType carType;
    public DitalsHolder ditalsHolder;

    public void Active()
    {
        self.SetActive(true);
    }
}
