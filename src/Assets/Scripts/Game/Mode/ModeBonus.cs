using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Mode
{
    /// <summary>
    /// Modes handled by ManagerMode; adding one needs a case in both of its switches.
    /// </summary>
    public enum ModeType
    {
        Bomb,
        Airplane
    }
    public interface IMode
    {
        void Init(List<CarHP> carList);
        void UpdatePlayerList(List<CarHP> carList);
    }
}
