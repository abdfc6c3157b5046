/*
 * Spawns the player's saved car at spawn point 0 and nine bots of the same class at points 1 to 9,
 * adding each to GameManager.carList. SpawnPlayer must run before SpawnEnemy, because SpawnPlayer
 * sets the car class that picks the bot pool. SetStats then works out HP, damage, engine power,
 * steering and protection for each entry and passes them to CarHP.StartCar. The player's stats
 * come from saved upgrades and body kits. The bots' stats come from the current level's settings.
 * SetStereringType saves the chosen steering mode and switches the matching on-screen controls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    public class SpawnManager : MonoBehaviour
    {
        public GameObject[] enemyDemolichPrefabs;
        public GameObject[] enemyMonsterTrackprefabs;
        public GameObject[] enemyTrackPrefabs;
        public CarHP[] playerPrefabs;
        public Transform[] spawnPoints;
        /// <summary>
        /// Returns GameManager's own list, so adding through either name changes the same list.
        /// </summary>
        public List<CarInList> carList { get { return GameManager.instance.carList; } }

        /// <summary>
        /// Set by SpawnPlayer and read by SpawnEnemy.
        /// </summary>
        private CarClass curCarClass;

        public GameObject RB;
        public GameObject LB;
        public GameObject whell;
        public void SpawnPlayer()
        {
            PlayerData.instance.LoadData();
            curCarClass = PlayerData.carInformation.curCarClass;
            Debug.Log(PlayerData.carInformation.currentCar);
            Debug.Log(PlayerData.carInformation.curCarClass);
            GameObject playerPrefab = null;
            // The loop never breaks, so if several prefabs share the saved car name, the last one
            // wins.
            foreach (var car in playerPrefabs)
            {
                if (car.carNameEbobo == PlayerData.carInformation.currentCar.carNameEbobo)
                {
                    playerPrefab = car.gameObject;
                }
            }
            var playerGO = Instantiate(playerPrefab, spawnPoints[0].position, spawnPoints[0].rotation);
            // The player is added first, which puts it at index 0. SetStats and GameManager rely
            // on that position.
            CarInList playerInList = new CarInList(playerGO, playerGO.GetComponent<CarHP>(), 1, false, PlayerData.carInformation.curCarClass, PlayerData.carInformation.currentCar.type);
            GameManager.instance.carList.Add(playerInList);
        }
        public void SpawnEnemy()
        {
            GameObject[] enemyPrefab=null;
            // The bot prefab pool follows the player's car class.
            switch (curCarClass)
            {
               
                case CarClass.derbu:
                    enemyPrefab = enemyDemolichPrefabs;
                    break;
                case CarClass.monsterTrack:
                    enemyPrefab = enemyMonsterTrackprefabs;
                    break;
                case CarClass.tracks:
                    enemyPrefab = enemyTrackPrefabs;
                    break;
            }
            // Nine bots at spawnPoints 1 to 9, so the array needs at least ten points.
            for (int i = 0; i < 9; i++)
            {
                // The int overload excludes its maximum, so any prefab in the pool can come up.
                var botPrefab = enemyPrefab[UnityEngine.Random.RandomRange(0, enemyPrefab.Length)];
                var enemyGO = Instantiate(botPrefab, spawnPoints[i + 1].position, spawnPoints[i + 1].rotation);
                // Bots take the player's class and car type, so SetBotStat reads the same base
                // CarInfo values as the player's car.
                CarInList enemyInList = new CarInList(enemyGO, enemyGO.GetComponent<CarHP>(), 1, true, PlayerData.carInformation.curCarClass, PlayerData.carInformation.currentCar.type);
                GameManager.instance.carList.Add(enemyInList);
            }
        }
        /// <summary>
        /// Steering mode 1 shows the wheel, 2 uses the accelerometer, and 3 shows the left and
        /// right buttons. Other values are saved but change nothing. The mode is saved before it is
        /// applied, and it needs playerTransform to be set already.
        /// </summary>
        public void SetStereringType(int i)
        {
            PlayerData.steeringType = i;
            PlayerData.instance.SaveData();
            RCCCarControllerV2 player = GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2>();
            if (PlayerData.steeringType == 1)
            {
                player.steeringWheelControl = true;
                player.useAccelerometerForSteer=false;
                RB.SetActive(false);
                LB.SetActive(false);
                whell.SetActive(true);
            }
            else if (PlayerData.steeringType == 2)
            {
                player.steeringWheelControl = false;
                player.useAccelerometerForSteer = true;
                RB.SetActive(false);
                LB.SetActive(false);
                whell.SetActive(false);
            }
            else if (PlayerData.steeringType == 3)
            {
                player.useAccelerometerForSteer = false;
                player.steeringWheelControl = false;
                RB.SetActive(true);
                LB.SetActive(true);
                whell.SetActive(false);
            }
        }
        public void SetStats()
        {
            foreach (var carinlist in carList)
            {
                if (!carinlist.isBot)
                {
                    // The player is taken from index 0, where SpawnPlayer put it. It is set before
                    // SetStereringType, which reads playerTransform.
                    GameManager.instance.RCCcam.playerCar = carList[0].GO.transform;
                    GameManager.instance.playerTransform = carList[0].GO.transform;
                    SetPlayerStat(carinlist);
                    SetStereringType(PlayerData.steeringType);

                }
                else
                {
                    SetBotStat(carinlist);
                }
            }
            // Runs after every StartCar call, so the sliders read filled-in HP values.
            GameManager.instance.SetUpSliders();
        }
        private void SetPlayerStat(CarInList carinlist)
        {
            BodyKits player_BodyKits = PlayerData.carInformation.GetCarOfType(carinlist.carType, carinlist.carClass).bodyKits;
            CarInfo currentPlayerCarInfo = PlayerData.carInformation.GetCarOfType(carinlist.carType, carinlist.carClass);
            // Each porogi level adds 350 HP, each button level adds 150, and each HP upgrade adds
            // 30. For example, porogi 1, button 2, hpOriginal 500 and HPUpgrade 3 give 350 + 300 +
            // 500 + 90 = 1240.
            int playerHP = player_BodyKits.porogi * 350 + player_BodyKits.button * 150 + currentPlayerCarInfo.hpOriginal + currentPlayerCarInfo.HPUpgrade * 30;
            // With base = dmgOriginal + 30 × DMGUpgrade, damage is 10 × base plus base × 3% per
            // front level, truncated. For example, base 50 with front 2 gives 500 + (int)3 = 503.
            int playerDMG = 10 * (currentPlayerCarInfo.dmgOriginal + currentPlayerCarInfo.DMGUpgrade * 30) + (int)((currentPlayerCarInfo.dmgOriginal + currentPlayerCarInfo.DMGUpgrade * 30) * (player_BodyKits.front * 0.03f));
            int playerEnginPower = currentPlayerCarInfo.engineOriginal + currentPlayerCarInfo.EngineUpgrade * 30;
            int playerTongle = currentPlayerCarInfo.steerOriginal + currentPlayerCarInfo.SteerUpgrade * 30;
            // Each protection upgrade adds 0.5.
            float playerProteaction = currentPlayerCarInfo.protectOriginal + currentPlayerCarInfo.ProtectUpgrade * 0.5f;
            Debug.Log("Player stat = " + playerHP + "||" + playerDMG + "||" + playerEnginPower + "||" + playerTongle);
            carinlist.carHP.StartCar(playerHP, playerDMG, playerEnginPower, playerTongle, playerProteaction, carinlist, PlayerData.carInformation.GetCarOfType(carinlist.carType, carinlist.carClass).bodyKits);
        }
        private void SetBotStat(CarInList carinlist)
        {
            // Bots use the level's bodyKitsLevel for all three kit slots, and upgradesLevel in
            // place of every per-stat upgrade.
            LevelSetup currentLevel = GameManager.instance.tackManager.CurrentLevel;

            BodyKits enemi_BodyKits = new BodyKits();
            enemi_BodyKits.button = currentLevel.bodyKitsLevel;
            enemi_BodyKits.front = currentLevel.bodyKitsLevel;
            enemi_BodyKits.porogi = currentLevel.bodyKitsLevel;
            CarInfo currentPlayerCarInfo = PlayerData.carInformation.GetCarOfType(carinlist.carType, carinlist.carClass);
            // Same formula as the player's. For example, bodyKitsLevel 1, upgradesLevel 2 and
            // hpOriginal 500 give 350 + 150 + 500 + 60 = 1060.
            int enemiHP = enemi_BodyKits.porogi * 350 + enemi_BodyKits.button * 150 + currentPlayerCarInfo.hpOriginal + currentLevel.upgradesLevel * 30;
            int enemiDMG = 10 * (currentPlayerCarInfo.dmgOriginal +  currentLevel.upgradesLevel * 30) + (int)((currentPlayerCarInfo.dmgOriginal + currentLevel.upgradesLevel * 30) * (enemi_BodyKits.front * 0.03f));
            int enemiEnginPower = currentPlayerCarInfo.engineOriginal + currentLevel.upgradesLevel * 30;
            int enemiTongle = currentPlayerCarInfo.steerOriginal + currentLevel.upgradesLevel * 30;
            float enemiProteaction = currentPlayerCarInfo.protectOriginal + currentLevel.upgradesLevel * 0.5f;
            Debug.Log("Player stat = " + enemiHP + "||" + enemiDMG + "||" + enemiEnginPower + "||" + enemiTongle);
            carinlist.carHP.StartCar(enemiHP, enemiDMG, enemiEnginPower, enemiTongle, enemiProteaction, carinlist, enemi_BodyKits);

        }

    }
}
