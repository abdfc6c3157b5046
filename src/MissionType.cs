/*
 * Serializable enum of the two mission kinds, random and carrer, valued 0 and 1.
 */
using System;

[Serializable]
public enum MissionType
{
    random,
    carrer
}
