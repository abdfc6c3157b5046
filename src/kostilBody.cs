using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Smooths sudden velocity jumps of the body once per physics step.
/// </summary>
public class kostilBody : MonoBehaviour
{
    public Rigidbody SelfRigidbody;
    public Vector3 curentVelosVector3 ;
    public Vector3 oldVelosVector3 ;
     public float RangeLimitChange=0.5f;
    public float downChange = 0.9f;
    private void OnEnable()
    {
        StartCoroutine(SmoothVelocity());
        
    }

    /// <summary>
    /// A disabled script keeps its coroutines, so enabling it again would start a second loop.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
   
    IEnumerator SmoothVelocity()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            curentVelosVector3 = SelfRigidbody.velocity;
            // Compares the velocity read after the step with the one stored at the end of the
            // last pass.
            var velocityChange = Vector3.Distance(oldVelosVector3, curentVelosVector3);

            // With the 0.5 limit: a change between 0.5 and 1 restores the old velocity times 0.9;
            // anything larger uses 0.81.
            if (velocityChange > RangeLimitChange)
            {
                if (velocityChange < RangeLimitChange * 2)
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange, oldVelosVector3.y * downChange, oldVelosVector3.z * downChange);
                }
                else
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange * downChange, oldVelosVector3.y * downChange * downChange, oldVelosVector3.z * downChange * downChange);
                }
            }
            // Small constant drag every step: 0.9975 per fixed update.
            SelfRigidbody.velocity = SelfRigidbody.velocity*0.9975f;
            oldVelosVector3 = SelfRigidbody.velocity;
           
        }
    }
}
