/*
 * Keeps a name label facing the camera's forward direction. It re-aligns every 0.5 to 0.6 seconds,
 * with the delay picked at random once per label, so labels update at different moments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NameRotate : MonoBehaviour
{
    public Transform cameraTransform;
    private Transform objectTransform;
    public GameManager gameManager = GameManager.instance;

    void Start()
    {
        gameManager = GameManager.instance;
        cameraTransform = gameManager.RCCcamGO.transform;
        objectTransform = transform;
        StartCoroutine(AlignSprite());
        objectTransform.forward = cameraTransform.forward;
    }

    IEnumerator AlignSprite()
    {
        // One wait object is reused, so each label keeps one fixed interval.
        WaitForSeconds wfs = new WaitForSeconds(0.5f + Random.Range(0, 0.1f));
        while (true)
        {
            objectTransform.forward = cameraTransform.forward;
            yield return wfs;
        }
    }
}
