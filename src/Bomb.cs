/*
 * Counts a bomb down from 20 in one-second steps of scaled time. Once the count drops below zero,
 * it shows and plays its blast and invokes BombBoWAction. ResetTimer puts the count back to 20 and
 * restarts the countdown if it had already ended.
 */
using System;
using System.Collections;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private int _timer;
    [SerializeField] private ParticleSystem _boom;
    public Action BombBoWAction;

    void Start()
    {
        _timer = 20;
        // WaitForSeconds uses scaled time, so the countdown halts while Time.timeScale is 0.
        StartCoroutine(CrTimerBomb());
    }

    private IEnumerator CrTimerBomb()
    {
        // Going from 20 takes 21 waits: the last wait runs at 0 and leaves -1.
        while (_timer >= 0)
        {
            yield return new WaitForSeconds(1f);
            _timer--;
        }

        // With no subscriber, the blast is not shown at all.
        if (BombBoWAction != null)
        {
            _boom.gameObject.SetActive(true);
            _boom.Play();
            Debug.Log("BombBoWAction");
            BombBoWAction();
        }
    }

    /// <summary>
    /// After a blast the countdown has ended, so a reset starts it again.
    /// </summary>
    public void ResetTimer()
    {
        bool ended = _timer < 0;
        _timer = 20;
        if (ended)
        {
            StartCoroutine(CrTimerBomb());
        }
    }
}
