/*
 * Story progress flags, saved inside GameData in the binary file.
 */
using UnityEngine;
[System.Serializable]
public class StorySave
{
    public bool firstInGame;
    public bool port;
    public bool deck;
    public bool buyMonsterTrack;
    public bool buyTrack;
}
