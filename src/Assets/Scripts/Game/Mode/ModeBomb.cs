/*
 * Runs the bomb-passing mode. A single Bomb is handed to a random live car and its timer is reset.
 * When it explodes, or when GetRandomBombAction fires, another random car gets it. GetBombAction
 * passes it straight to a given car, falling back to a random pick if that car is dead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game.Mode
{
    /// <summary>
    /// Отвечает за режим кидания бомбы
    /// </summary>
    public class ModeBomb : MonoBehaviour, IMode
    {
        public Bomb CurrentBomb { get; private set; }

        /// <summary>
        /// Carries the car that should receive the bomb and is handled by the SetBomb overload that
        /// takes a CarHP.
        /// </summary>
        public Action<CarHP> GetBombAction;
        public Action GetRandomBombAction;

        [SerializeField] private Bomb _bombPrf;
        private List<CarHP> _livePlayersList;
        
       
        public void Init(List<CarHP> carList)
        {
            _livePlayersList = carList;
            // The first bomb is dealt before the actions are subscribed.
            SetBomb();
            GetBombAction += SetBomb;
            GetRandomBombAction += SetBomb;

        }

        public void UpdatePlayerList(List<CarHP> carList)
        {
            _livePlayersList = carList;
        }

        [ContextMenu("SetBomb")]
        public void SetBomb()
        {
            // With one car left, or none once the player is out, there is nobody to pass to.
            if (_livePlayersList.Count <= 1) return;
            if (CurrentBomb == null)
            {
                CurrentBomb = Instantiate(_bombPrf);
                // Subscribed only when the bomb is created, so each blast triggers one random
                // hand-off.
                CurrentBomb.BombBoWAction += SetBomb;
            }

            // The int overload of Random.Range excludes its maximum, giving an index from 0 to
            // Count-1. The current holder can be picked again.
            _livePlayersList[Random.Range(0, _livePlayersList.Count)].GetBomb(CurrentBomb);
            CurrentBomb.ResetTimer();
        }

        /// <summary>
        /// A dead target does not get the bomb, and a random live car gets it instead.
        /// </summary>
        private void SetBomb(CarHP player)
        {
            if (player.alive)
            {
                player.GetBomb(CurrentBomb);
                CurrentBomb.ResetTimer();
            }
            else
            {
                SetBomb();
            }
        }

    }
}
