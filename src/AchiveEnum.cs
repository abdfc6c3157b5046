/*
 * Declares ten achievement identifiers, valued 0 through 9 in declaration order.
 */
using UnityEngine;

public enum AchiveEnum
{
    buyPoOneCar,
    buyBodyKits,
    allTrechCar,
    oneUpto20,
    winsTrech,
    winsMonster,
    giveBomb,
    allUp10,
    kill99enemy,
    deadDrowning
}
