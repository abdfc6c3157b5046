/*
 * Shows and knocks off a car's body-kit pieces. SetUPElements stores the owned tier for each side
 * and enables the matching piece, where tier n maps to array index n-1 and 0 means none.
 * DesroySameElement detaches the piece on a hit side, hands it to physics under CarElementsHolder,
 * and sets that side's tier to 0, so each piece breaks off once.
 */
using UnityEngine;

public class DitalsHolder : MonoBehaviour
{
    /// <summary>
    /// The side a hit landed on, as chosen by PlayerAttak.
    /// </summary>
    public enum Storona
    {
        Front,
        R,
        L,
        Rear
    }
    public GameObject[] frontBumper;
    public Collider[] frontBumperColl;
    public GameObject[] rearBumper;
    public Collider[] rearBumperColl;
    public GameObject[] RBumper;
    public Collider[] RBumperColl;
    public GameObject[] LBumper;
    public Collider[] LBumperColl;
    public GameObject CarElementsHolder;
    /// <summary>
    /// Slots follow DesroySameElement: 0 front, 1 left, 2 right, 3 rear. Both side slots take the
    /// porogi tier.
    /// </summary>
    int[] elements = new int[4];
    void Start()
    {
        // Without a GameManager instance, the inspector value stays.
        if (GameManager.instance)
        {
            CarElementsHolder = GameManager.instance.CarElementsHolder;
        }
    }
    public void SetUPElements(BodyKits bodyKits)
    {
        elements[0] = bodyKits.front;
        elements[1] = bodyKits.porogi;
        elements[2] = bodyKits.porogi;
        elements[3] = bodyKits.button;
        // Each side shows only its owned tier, so every piece goes off first.
        foreach (GameObject[] side in new[] { frontBumper, rearBumper, RBumper, LBumper })
        {
            foreach (GameObject piece in side)
            {
                piece.SetActive(false);
            }
        }
        // For example, front tier 2 enables frontBumper[1].
        if(elements[0] > 0)
        {
            frontBumper[elements[0] - 1].SetActive(true);
        }
        if (elements[3] > 0)
        {
            rearBumper[elements[3] - 1].SetActive(true);
        }
        // Both sides show the one porogi tier.
        if (elements[1] > 0)
        {
            RBumper[elements[1] - 1].SetActive(true);
            LBumper[elements[1] - 1].SetActive(true);
        }

    }
    public void DesroySameElement(Storona storona)
    {
        switch (storona)
        {
            case Storona.Front:
                if (elements[0] > 0)
                {
                    // Re-parented so the piece leaves the car and no longer moves with it.
                    frontBumper[elements[0] - 1].transform.SetParent(CarElementsHolder.transform);
                    // Turning off the trigger makes the piece collide physically instead of only
                    // reporting overlaps.
                    frontBumperColl[elements[0] - 1].isTrigger = false;
                    Rigidbody rigidbody = frontBumper[elements[0] - 1].AddComponent<Rigidbody>();
                    // An upward push of 150 plus a random push of up to 200 in any direction,
                    // since insideUnitSphere has length at most 1.
                    rigidbody.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);
                    // With the tier at 0, further hits on this side do nothing.
                    elements[0] = 0;
                }
                break;
            case Storona.L:
                if (elements[1] > 0)
                {
                    LBumper[elements[1] - 1].transform.SetParent(CarElementsHolder.transform);
                    LBumperColl[elements[1] - 1].isTrigger = false;
                    Rigidbody rigidbody = LBumper[elements[1] - 1].AddComponent<Rigidbody>();
                    rigidbody.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);

                    elements[1] = 0;
                }
                break;
            case Storona.R:
                if (elements[2] > 0)
                {
                    RBumper[elements[2] - 1].transform.SetParent(CarElementsHolder.transform);
                    RBumperColl[elements[2] - 1].isTrigger = false;
                    Rigidbody rigidbody = RBumper[elements[2] - 1].AddComponent<Rigidbody>();
                    rigidbody.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);
                    elements[2] = 0;
                }
                break;
            case Storona.Rear:
                if (elements[3] > 0)
                {
                    rearBumper[elements[3] - 1].transform.SetParent(CarElementsHolder.transform);
                    rearBumperColl[elements[3] - 1].isTrigger = false;
                    Rigidbody rigidbody = rearBumper[elements[3] - 1].AddComponent<Rigidbody>();
                    rigidbody.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);
                    elements[3] = 0;
                }
                break;
           
        }
    }
}
