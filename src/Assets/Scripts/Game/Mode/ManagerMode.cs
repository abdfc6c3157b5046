/*
 * Starts the chosen game mode with the list of live cars and relays each death. A player death
 * raises GameManager's lose action. A bot death rebuilds the live list and hands it to the active
 * mode. Each rebuild also raises the win action when exactly one car is still alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Game.Mode
{
    public class ManagerMode : MonoBehaviour
    {
        public ModeBomb BombMode;
        public ModeAirplane AirplaneMode;

        /// <summary>
        /// Invoked with the car that died. RemoveDeathPlayer is added to it in Init.
        /// </summary>
        public Action<CarHP> PlayerDeathAction;
        public ModeType CurrentMode;

        [ContextMenu("Init")]
        public void Init(ModeType typeMode = ModeType.Bomb)
        {
            // Set first: a mode's loop runs while CurrentMode is its own.
            CurrentMode = typeMode;
            switch (typeMode)
            {
                case ModeType.Bomb:
                    BombMode.Init(GetCars());
                    break;
                case ModeType.Airplane:
                    AirplaneMode.Init(GetCars());
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(typeMode), typeMode, null);
            }

            PlayerDeathAction += RemoveDeathPlayer;
        }

        /// <summary>
        /// The isBot flag decides the outcome: a player death ends the game, and a bot death only
        /// updates the active mode's list.
        /// </summary>
        private void RemoveDeathPlayer(CarHP car)
        {
            if (!car.isBot)
            {
                GameManager.instance.PlayerLoseAction?.Invoke();
                return;
            }
            UpdateCarList();
        }

        private void UpdateCarList()
        {
            switch (CurrentMode)
            {
                case ModeType.Bomb:
                    BombMode.UpdatePlayerList(GetCars());
                    break;
                case ModeType.Airplane:
                    AirplaneMode.UpdatePlayerList(GetCars());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps every carList entry to its CarHP and keeps the alive ones. For example, three
        /// entries with two dead give a one-car list, and the win action fires.
        /// </summary>
        private static List<CarHP> GetCars()
        {
            var listUnit = GameManager.instance.carList.Select(player => player.GO.GetComponent<CarHP>()).Where(playerCar => playerCar.alive).ToList();
            
            // Fires on every call, including the first one from Init, whichever car is the last
            // one left.
            if (listUnit.Count == 1)
                GameManager.instance.PlayerWinAction?.Invoke();
            
            return listUnit;
        }
    }
}
