/*
 * Chooses the level setup for the arena match, pays match rewards and moves on to the next match.
 * Init must run first: it spawns the player and enemies, picks CurrentLevel from the career or
 * random array by the saved mission type, and then sets stats and starts the mode. GetReward and
 * GetRewardLose add gold and save. NextLevel raises the career or random progress and reloads an
 * arena scene chosen by missionPack, with 0 giving Port and anything else Deck, or returns to Menu
 * after the last career level. All progress lives in static PlayerData.
 */
using UnityEngine;
using Assets.Scripts.Game.Mode;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Game
{
    public class TackManager : MonoBehaviour
    {
        public LevelSetup[] carrerlevels;
        public LevelSetup[] randomlevels;
        public LevelSetup CurrentLevel;
        public ModeType CurrentModeMap;
        private GameManager gameManager;
        public bool isTest;
        public MissionType isTestType;
        public void Init()
        {
            // A test scene can force the mission type instead of using the one saved from the
            // menu.
            if(isTest)
            {
                PlayerData.instance.missionType = isTestType;
            }
            gameManager = GameManager.instance;
            gameManager.spawnManagerScript.SpawnPlayer();
            gameManager.spawnManagerScript.SpawnEnemy();


            switch (PlayerData.instance.missionType)
            {

                case MissionType.random:
                    {
                        // Random mode indexes by the random-run counter, which NextLevel raises
                        // after every random match; past the last entry, the last one is played.
                        CurrentLevel = randomlevels[System.Math.Min(PlayerData.randMissionHigeLevel, randomlevels.Length - 1)];
                        break;
                    }
                case MissionType.carrer:
                    {
                        // Career mode indexes by the chosen competition directly, with no clamp,
                        // so missionLevel must be below carrerlevels.Length.
                        CurrentLevel = carrerlevels[PlayerData.missionLevel];
                        break;
                    }
                
            }
            // Stats are set only after CurrentLevel has been chosen.
            gameManager.spawnManagerScript.SetStats();
            gameManager.ManagerMode.Init(CurrentModeMap);
        }

        /// <summary>
        /// Adds the level reward and unlocks the next competition, but only when the player just
        /// won the highest one unlocked in a career match. Replaying an older competition or a
        /// random match pays out but unlocks nothing.
        /// </summary>
        public int GetReward()
        {
            PlayerData.Gold += CurrentLevel.reward;
            if(PlayerData.instance.missionType == MissionType.carrer && PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel == PlayerData.missionLevel)
            PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel++;
            PlayerData.instance.SaveData();
            return CurrentLevel.reward;
        }
        public int GetRewardLose()
        {
            // A loss pays 50 gold for each random run plus one: with randMissionHigeLevel at 3 the
            // player gets 200.
            PlayerData.Gold += (PlayerData.randMissionHigeLevel + 1) * 50;
            PlayerData.instance.SaveData();
            return (PlayerData.randMissionHigeLevel + 1) * 50;
        }

        public void NextLevel()
        {
            switch (PlayerData.instance.missionType)
            {

                case MissionType.random:
                    {
                        PlayerData.randMissionHigeLevel ++;
                        // Saved, since the loaded scene reloads the save.
                        PlayerData.instance.SaveData();
                        GameManager.instance.LoardingImage.SetActive(true);
                        Debug.Log(PlayerData.missionPack);
                        // Time is set back to normal before the scene loads, since a pause can
                        // leave timeScale at 0.
                        Time.timeScale = 1;
                        if (PlayerData.missionPack == 0)
                        {
                            SceneManager.LoadScene("Port");
                        }
                        else
                        {
                            SceneManager.LoadScene("Deck");
                        }
                        break;
                    }
                case MissionType.carrer:
                    {
                        // Below the pack's last level, this unlocks the next competition if this
                        // one was the highest reached, then reloads an arena. At exactly
                        // highestLevel it returns to the menu. Above it, nothing happens.
                        if (PlayerData.missionLevel < PlayerData.levelPackInformation.CurrentLevelPackInfo.highestLevel)
                        {
                            if (PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel == PlayerData.missionLevel)
                            {
                                PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel++;
                            }
                            GameManager.instance.LoardingImage.SetActive(true);
                            Debug.Log(PlayerData.missionPack);
                            Time.timeScale = 1;
                            
                            if (PlayerData.missionPack == 0)
                            {
                                SceneManager.LoadScene("Port");
                            }
                            else
                            {
                                SceneManager.LoadScene("Deck");
                            }
                        }
                        else if (PlayerData.missionLevel == PlayerData.levelPackInformation.CurrentLevelPackInfo.highestLevel)
                        {
                            SceneManager.LoadScene("Menu");
                        }

                        break;
                    }

            }
        }
    }
}
/// <summary>
/// Serializable so the career and random arrays can be filled in the Inspector; reward is the gold
/// GetReward pays for a win.
/// </summary>
[System.Serializable]
public class LevelSetup
{
    public int upgradesLevel;
    public int bodyKitsLevel;
    public int reward;
}
