/*
 * Runs the airplane mode. A coroutine keeps one Airplane in the scene and restarts its run every
 * 180 seconds of real time, for as long as ManagerMode's current mode stays Airplane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Mode
{
    /// <summary>
    /// Отвечает за режим самолетиков
    /// </summary>
    public class ModeAirplane : MonoBehaviour, IMode
    {
        [SerializeField] private GameObject _airplanePrf;

        public Airplane CurrentAirplane { get; private set; }

        private List<CarHP> _livePlayersList;

        /// <summary>
        /// Keeps a handle to the running launch coroutine.
        /// </summary>
        private IEnumerator StartAirplane;

        public void Init(List<CarHP> carList)
        {
            _livePlayersList = carList;
            StartAirplane = crLaunchAirplane();
            StartCoroutine(StartAirplane);
        }


        public void UpdatePlayerList(List<CarHP> carList)
        {
            _livePlayersList = carList;
        }

        private IEnumerator crLaunchAirplane()
        {
            // Checked only after each 180-second wait, so a change of mode is noticed at the next
            // pass.
            while (GameManager.instance.ManagerMode.CurrentMode == ModeType.Airplane)
            {
                // Once the plane destroys its prefab root, Unity's destroyed-object check makes
                // this compare as null, so a fresh prefab is instantiated.
                if (CurrentAirplane == null)
                    CurrentAirplane = Instantiate(_airplanePrf).GetComponentInChildren<Airplane>();
                CurrentAirplane.Init();

                // Real-time wait, so it keeps counting while Time.timeScale is 0.
                yield return new WaitForSecondsRealtime(180f);
            }
        }
    }
}
