/*
 * Attack trigger on a car. When it touches another car's body, it picks the hit side from how the
 * two cars face each other. If both the closing speed and its own speed pass 5, it spawns debris,
 * deals speed-based damage capped at a third of maxDamage, raises its own aggro and passes the
 * bomb on. The same target is ignored for one second. Initialize must set maxDamage before any
 * hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerAttak : MonoBehaviour
{
    public GameObject selfGO;
    Rigidbody selfRB;
    int maxDamage;
    public CarInList carSelfinList;
    /// <summary>
    /// Blocks repeat hits on the same car until CoolDown clears it.
    /// </summary>
    GameObject previousTarget;
    GameManager gameManagerSkript = GameManager.instance;
    

    // Start is called before the first frame update
    void Start()
    {
        selfRB = selfGO.GetComponent<Rigidbody>();
        gameManagerSkript = GameManager.instance;
    }
    public void Initialize(int maxDamage)
    {
        this.maxDamage = maxDamage;
    }
    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {

        // Reacts only to another car's body that was not just hit.
        if (other.tag == "CarBody" && other.gameObject != selfGO && other.gameObject != previousTarget)
        {
            previousTarget=other.gameObject;
            StartCoroutine(CoolDown());
            Rigidbody hitRB = other.GetComponent<Rigidbody>();

            // Length of the difference between the two velocities.
            var relativeSpeed = Vector3.Distance(selfRB.velocity, hitRB.velocity);
            // Near 2 when both face the same way and near 0 when they face each other, so over 1
            // means the hit lands on the rear.
            var backAngle = (transform.forward + other.transform.forward).magnitude;
            // Near 2 when this car's forward matches the other's right, and near 0 when it is
            // opposite. Above 1.7 counts as a left hit, below 0.3 as a right hit, and anything
            // else falls back to front or rear.
            var vertikAngle = (transform.forward + other.transform.right).magnitude;
            DitalsHolder.Storona storona;
            // For example, with both cars facing the same way, vertikAngle is about 1.41, so the
            // result is Rear.
            if (backAngle > 1)
            {
                if (vertikAngle > 1.7f || vertikAngle < 0.3f)
                {
                    if (vertikAngle > 1.7f)
                    {
                        storona = DitalsHolder.Storona.L;
                    }
                    else
                    {
                        storona = DitalsHolder.Storona.R;
                    }
                }
                else
                {
                    storona = DitalsHolder.Storona.Rear;
                }
            }
            else
            {
                if (vertikAngle > 1.7f || vertikAngle < 0.3f)
                {
                    if (vertikAngle > 1.7f)
                    {
                        storona = DitalsHolder.Storona.L;
                    }
                    else
                    {
                        storona = DitalsHolder.Storona.R;
                    }
                }
                else
                {
                    storona = DitalsHolder.Storona.Front;
                }
            }
            
            // Both the closing speed and this car's own speed must exceed 5.
            if (relativeSpeed > 5)
            {
                if (selfRB.velocity.magnitude > 5)
                {
                    CreateElements();
                    CreateElements();
                    CreateElements();
                    // Own speed × maxDamage × damageMulnipl, clamped to the range 0 to
                    // maxDamage/3. For example, speed 10, maxDamage 300 and multiplier 0.01 give
                    // 30, under the cap of 100.
                    float damage = selfRB.velocity.magnitude * maxDamage * gameManagerSkript.damageMulnipl;
                    damage = Mathf.Clamp(damage, 0, maxDamage / 3f);
                    if (other.GetComponent<CarHP>() != carSelfinList.carHP)
                    {
                        other.GetComponent<CarHP>().TakeDamage((int)damage, storona);
                        gameManagerSkript.UpAggro(carSelfinList);
                        selfGO.GetComponent<CarHP>().TransferBomb( other.GetComponent<CarHP>());
                    }
                }
            }
        }
    }


    IEnumerator CoolDown()
    {
        // Scaled time, so the cooldown halts while time is frozen.
        yield return new WaitForSeconds(1);

        previousTarget = null;
    }
    void CreateElements()
    {
        // Debris appears 2 units along world forward, not along the car's own heading.
        gameManagerSkript.elementManagerScript.CreateElement(transform.position + Vector3.forward * 2);
    }



}
