/*
 * Pools debris objects. CreateElement activates the first inactive one near the hit point and
 * launches it upward. When every one is active, it moves a random element to the point and pushes
 * it again. elementMass and elementsRB are paired by index.
 */
using UnityEngine;

public class ElementsManagaer : MonoBehaviour
{
    public GameObject[] elementMass;
    public Rigidbody[] elementsRB;
    public float speed;
    public void CreateElement(Vector3 positionCollision)
    {
        bool placed = false;
        for (int i = 0; i < elementMass.Length; i++)
        {
            // The placed flag limits each call to one element, although the loop still visits the
            // rest.
            if (!placed && !elementMass[i].activeInHierarchy)
            {
                placed = true;
                // Up to 1 unit of random offset, lifted 1 unit above the hit point.
                elementMass[i].transform.position = positionCollision + Random.insideUnitSphere * 1f + Vector3.up;
                elementMass[i].SetActive(true);
                elementsRB[i].AddForce(Vector3.up * speed + Random.insideUnitSphere * 200);
            }
        }
        if (!placed)
        {
            // The int overload of Random.Range excludes its maximum, so any pool element can be
            // picked here.
            int rn = Random.Range(0, elementMass.Length);
            // A reused element goes exactly to the hit point, without the offset a fresh one gets.
            elementMass[rn].transform.position = positionCollision;
            elementsRB[rn].AddForce(Vector3.up * speed + Random.insideUnitSphere * 200);
        }
    }
}
