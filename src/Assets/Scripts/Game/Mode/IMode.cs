/*
 * Defines a mode contract that is given CarHP lists at Init and on each update, plus two mode
 * kinds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Mode
{
    public interface IMode
    {
        void Init(List<CarHP> carList);
        void UpdatePlayerList(List<CarHP> carList);
    }

    public enum ModeType
    {
        Bomb,
        Airplane
    }
}
