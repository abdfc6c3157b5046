/*
 * Serializable enum of fifteen car names: seven derby, six monster and two truck.
 */
using System;
using UnityEngine;

[Serializable]
public enum CarNameEbobo
{
    derby1,
    derby2,
    derby3,
    derby4,
    derby5,
    derby6,
    derby7,
    monster1,
    monster2,
    monster3,
    monster4,
    monster5,
    monster6,
    truck1,
    truck2
}
