/*
 * Serializable enum of three car classes, valued 0 to 2 in order.
 */
using System;
using UnityEngine;

[Serializable]
public enum CarClass
{
    derbu,
    monsterTrack,
    tracks,
}
