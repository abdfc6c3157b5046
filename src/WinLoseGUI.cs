/*
 * Drives a result panel. Start wires the menu, next, rate-us and restart buttons, each only if it
 * is assigned, and the Display overloads show the panel with or without its reward panel. Restart
 * and GoToMenu reset the time scale and show GameManager's loading image before loading a scene.
 * Next branches on PlayerData's mission type: it either asks GameManager for another mission or
 * advances and saves the career level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinLoseGUI : PauseGUI
{
    [SerializeField]
    private Button _menuButton = null;

    [SerializeField]
    private Button _nextButton = null;

    [SerializeField]
    private Button _rateusButton = null;

    [SerializeField]
    private Button _restartButton = null;

    [SerializeField]
    private Text _rewardText = null;

    [SerializeField]
    public GameObject rewardPanel = null;

    void Start()
    {
        if (_menuButton != null)
        {
            // Listeners already added to the button at runtime are removed first, so this handler
            // is the only one bound by code.
            _menuButton.onClick.RemoveAllListeners();
            _menuButton.onClick.AddListener(GoToMenu);
        }

        if (_nextButton != null)
        {
            _nextButton.onClick.RemoveAllListeners();
            _nextButton.onClick.AddListener(Next);
        }

        if (_rateusButton != null)
        {
            _rateusButton.onClick.RemoveAllListeners();
            _rateusButton.onClick.AddListener(DisplayRateUs);
        }

        if (_restartButton != null)
        {
            _restartButton.onClick.RemoveAllListeners();
            _restartButton.onClick.AddListener(Restart);
        }
    }

    public void Restart()
    {
        // Time.timeScale is global and survives scene loads, so it is reset to 1 first; otherwise
        // the reloaded scene could start frozen.
        Time.timeScale = 1;
        GameManager.instance.LoardingImage.SetActive(true);
        // Reloading the active scene by its name restarts the current level from scratch.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void GoToMenu()
    {
        Time.timeScale = 1;
        GameManager.instance.LoardingImage.SetActive(true);
        SceneManager.LoadScene("Menu");
    }

    void Next()
    {
        switch (PlayerData.instance.missionType)
        {
            case MissionType.random:
                GameManager.instance.NextMission();
                break;
            case MissionType.carrer:
            {
                // The career level is advanced, the highest reached is kept, and both are saved
                // before the scene reloads them.
                PlayerData.missionLevel++;
                // Example: with currentHighestLevel 3, going from missionLevel 2 to 3 keeps 3,
                // while going from 3 to 4 raises it to 4.
                PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel = System.Math.Max(PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel, PlayerData.missionLevel);
                PlayerData.instance.SaveData();
                // Missions count from 0, so past the pack's last competition there is no level to
                // play, and the player goes back to the menu.
                if (PlayerData.missionLevel < PlayerData.levelPackInformation.CurrentLevelPackInfo.highestLevel)
                {
                    Restart();
                }
                else
                {
                    GoToMenu();
                }

                break;
            }
        }
    }

    void DisplayRateUs()
    {
        AppAdvisory.VSRATE.RateUsManager.ShowRateUsMessage();
    }

    public void Display(int reward)
    {
        // The panel is activated before its text is set. Both mission types show the same reward,
        // and any other value throws.
        gameObject.SetActive(true);

        switch (PlayerData.instance.missionType)
        {
            case MissionType.random:
                _rewardText.text = reward.ToString();
                break;
            case MissionType.carrer:
                _rewardText.text = reward.ToString();
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    public void Display()
    {
        // This overload hides the reward panel, so the result is shown without a reward.
        rewardPanel.SetActive(false);
        gameObject.SetActive(true);
    }

    public void DisplayLose(int reward)
    {
        // Unlike Display(int), this also switches rewardPanel on, which undoes an earlier
        // Display() call that hid it.
        _rewardText.text = reward.ToString();
        rewardPanel.SetActive(true);
        gameObject.SetActive(true);
    }
}
