/*
 * Builds the competition buttons for one map pack and locks the ones the player has not reached
 * yet. ShowLevels destroys the old buttons, CreateLevel makes one button per level up to the
 * pack's highestLevel, and then every button is locked before those up to currentHighestLevel are
 * opened. A click stores the mission and pack through LevelButton; the listener added here then
 * hides this menu and opens the garage in start-match mode. Disabling the menu destroys all the
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelPackMenu : MonoBehaviour {
    public List<GameObject> levelButtons;
    public GameObject levelButtonPrefab;
    public Transform levelButtonParent;

    public List<Sprite> levelCovers;

    [ContextMenu("CreateLevel")]
    public void CreateLevel(int packId)
    {
       
        SetUPRect(packId);
        // Each button stores the zero-based mission index i, while its label shows i + 1.
        for (int i = 0; i < PlayerData.levelPackInformation.levelPackInfo[packId].highestLevel; i++)
        {
            GameObject level = Instantiate(levelButtonPrefab);
            level.GetComponent<Transform>().SetParent(levelButtonParent);
            levelButtons.Add(level);
            level.transform.Find("Text").GetComponent<Text>().text = "Competition " + (i + 1).ToString();
            level.transform.localScale = Vector3.one;
            level.GetComponent<LevelButton>().mission = i; 
            level.GetComponent<LevelButton>().pack = packId;
            level.GetComponent<Button>().onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
                MenuManager.instance.ActivateGarage(true);
            });
            // A random cover is picked on every rebuild, so covers can change between visits.
            level.transform.Find("Mask").GetChild(0).GetComponent<Image>().sprite = levelCovers[Random.Range(0, levelCovers.Count)];
        }
    }

    void SetUPRect(int packId)
    {
        // The content width grows with the number of levels: with highestLevel 10, lineCount is 6
        // and the width is (6 - 2) * 420 = 1680.
        int lineCount = PlayerData.levelPackInformation.levelPackInfo[packId].highestLevel / 2 + 1;
        float sizeInY = (lineCount - 2 )* 420;
        Debug.Log(sizeInY);
        levelButtonParent.GetComponent<RectTransform>().offsetMax = new Vector2(sizeInY , 76.8f);
    }


    public void ShowLevels(int packId)
    {
        gameObject.SetActive(true);
        foreach (GameObject go in levelButtons)
        {
            Destroy(go);
        }
        levelButtons.Clear();

        CreateLevel(packId);

        int currentHighestLevel = PlayerData.levelPackInformation.levelPackInfo[packId].currentHighestLevel;
        Debug.Log(currentHighestLevel);

        for (int j = 0; j <=  levelButtons.Count - 1; j ++)
        {
            
            levelButtons[j].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = true;
            levelButtons[j].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1f,1f,1f, 0.5f);
            Button b = levelButtons[j].GetComponent<Button>();
            b.interactable = false;
        }
        

        Debug.Log(currentHighestLevel);
        // The bound is inclusive, so a currentHighestLevel of 0 opens the first competition; i is
        // also capped by the button count.
        for (int i = 0; i <= currentHighestLevel && i < levelButtons.Count; i++)
        {
            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = false;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            Button b = levelButtons[i].GetComponent<Button>();
            b.interactable = true;
            
        }
        // The pack is recorded so that Loadlevel later picks the matching arena scene.
        PlayerData.missionPack = packId;
    }


    void OnDisable()
    {
        foreach (GameObject go in levelButtons)
        {
            Destroy(go);
        }
        levelButtons.Clear();
    }
   
}
