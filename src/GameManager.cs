/*
 * Central scene object, reached through the static instance. It holds carList, with the player at
 * index 0 and bots after it, plus bot tuning values and UI references. Start sets the instance,
 * loads player data and starts the level manager. RemoveFromList routes deaths: a bot removal can
 * lead to Win, and a player death leads to Lose. Both wait 1.5 real-time seconds, freeze time and
 * show a menu. SetUpSliders links each bot to an HP bar and a name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Game.Mode;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    public ManagerMode ManagerMode;
    public List<CarInList> carList = new List<CarInList>();
    public StoryManager storyManager;
    public AudioManagerMenu audioManagerMenu;
    public Action PlayerWinAction;
    public Action PlayerLoseAction;

    /// <summary>
    /// Assigned in Start, not Awake.
    /// </summary>
    public static GameManager instance;
    PlayerData playerData;
    public GameObject CarElementsHolder;
    public Assets.Scripts.Game.SpawnManager spawnManagerScript;
    public Assets.Scripts.Game.TackManager tackManager;
    public Transform playerTransform;
    public GameObject RssCanvas;
    public GameObject pauseMenu;
    public WinLoseGUI winMenu;
    public WinLoseGUI loseMenu;
    public GameObject pauseButton;
    public GameObject LoardingImage;
    public RCCCarCamera RCCcam;
    public GameObject RCCcamGO;
    //setings for bots
    public int min_maxSpeed;
    public int max_maxSpeed;
    public int min_Tongle;
    public int max_Tongle;
    public int min_DownForse;
    public int max_DownForse;
    public int min_Brake;
    public int max_Brake;
    public int min_Angle;
    public int max_Angle;
    public float damageMulnipl;
    public GameObject[] enemiSliders;
    public Slider[] enemiSlidersSliders;
    public Text[] enemyTexts;
    public string[] nameStrings;
    public ElementsManagaer elementManagerScript;
    public Slider playerHPBar;
    public Text winText;
    public void Sceneloader(int sceanID)
    {
        LoardingImage.SetActive(true);
    }
    /// <summary>
    /// Sets the maximum first, so the current value is clamped against the new range.
    /// </summary>
    public void SetPlayerHPBar(int maxHP, int curretHP)
    {
        playerHPBar.maxValue = maxHP;
        playerHPBar.value = curretHP;
    }
    private void Start()
    {

        instance = this;
        playerData = PlayerData.instance;
        playerData.LoadData();
        GMHZ_Show.Instance.ShowNow();
        tackManager.Init();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    public void UpAggro(CarInList carinList)
    {
        // Called by PlayerAttak after a landed hit, adding one aggro to the attacker's entry.
        carList[carList.IndexOf(carinList)].aggro += 1;
    }
    /// <summary>
    /// The player counts as one entry, so one car left in the list after removing a bot means only
    /// the player remains; the player wins only while still alive.
    /// </summary>
    public void RemoveFromList(bool isBot, CarInList carinList)
    {
        //remov from player CarList
        if (isBot)
        {
            carList.Remove(carinList);
            if(carList.Count == 1 && carList[0].carHP.alive)
            {
                StartCoroutine(Win());
                Debug.Log("win");
            }
        }
        else
        {
            Lose();
            Debug.Log("lose");
        }
    }

    public void Lose()
    {
        StartCoroutine(LoseCorout());
    }
    IEnumerator LoseCorout()
    {
        storyManager.CreateStory("Put your prize money to use - buy some upgrades for more victories!", false);
        // Real-time wait, so the story message is seen before time freezes.
        yield return new WaitForSecondsRealtime(1.5f);
      
        // A time scale of 0 halts scaled-time logic such as the bomb countdown.
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        // Only random missions show a lose reward. Career missions show the plain lose menu.
        switch (PlayerData.instance.missionType)
        {
            case MissionType.random:
                loseMenu.DisplayLose(tackManager.GetRewardLose());
                break;
            case MissionType.carrer:
                loseMenu.Display();
                break;
        }

    }

    void LoseSwich()
    {

    }

    IEnumerator Win()
    {
        storyManager.WinOnDeck();
        yield return new WaitForSecondsRealtime(1.5f);


        Time.timeScale = 0;
        pauseButton.SetActive(false);
        winMenu.Display(tackManager.GetReward());
        WinSwich();
        // The rating prompt appears only on mission levels 1, 3 and 5.
        if (PlayerData.missionLevel == 1 || PlayerData.missionLevel == 3 || PlayerData.missionLevel == 5)
        {
            AppAdvisory.VSRATE.RateUsManager.ShowRateUsMessage();
        }


    }



    /// <summary>
    /// Counts the win for the class of the player's truck.
    /// </summary>
    void WinSwich()
    {
        // Reads index 0, the player's slot. The derbu class has no case, so its wins count toward
        // no achievement.
        switch (carList[0].carClass)
        {
            case CarClass.tracks:
                PlayerData.achievementsDataConteiner.Count(AchiveEnum.winsTrech);
                break;
            case CarClass.monsterTrack:
                PlayerData.achievementsDataConteiner.Count(AchiveEnum.winsMonster);
                break;
        }
    }
    public void NextMission()
    {
        tackManager.NextLevel();
    }
    public void KillAllbots()
    {
        // Stops before index 0, which spares the player. Every bot gets 9999999 damage on the
        // front.
        for (int i = carList.Count - 1; i > 0; i--)
        {
            carList[i].carHP.TakeDamage(9999999, DitalsHolder.Storona.Front);
        }
    }
    public void ChengeSliderValiue(int id, int value)
    {
        // A value at or below 0 also hides that bot's bar.
        enemiSlidersSliders[id].value = value;
        if (value <= 0)
        {
            enemiSliders[id].SetActive(false);
        }
    }
    public void SetUpSliders()
    {
        // The int overload excludes its maximum, and the index is raised before each use. With
        // five names, the start is 0 to 3, so the first bot gets index 1 to 4, and the index wraps
        // to 0 after 4.
        int curName = Random.RandomRange(0, nameStrings.Length - 1);
        for (int i = 0; i < 9; i++)
        {
            // Bar i belongs to carList[i + 1], skipping the player. Bars without a bot are hidden.
            if (i < carList.Count - 1)
            {
                carList[i + 1].carHP.idSlider = i;
                enemiSliders[i].SetActive(true);
                enemiSlidersSliders[i].maxValue = carList[i + 1].carHP.maxHP;
                enemiSlidersSliders[i].value = carList[i + 1].carHP.curretHP;
                curName++;
                if (curName > nameStrings.Length - 1)
                {
                    curName = 0;
                }
                carList[i + 1].name = nameStrings[curName];
                enemyTexts[i].text = nameStrings[curName];
                carList[i + 1].carHP.SetName(nameStrings[curName]);
            }
            else
            {
                enemiSliders[i].SetActive(false);
            }
        }
    }
}
