/*
 * Sets which chapter buttons can be pressed. The first chapter is made interactable, and the
 * others lock or unlock as a group based on progress in pack 0. In debug builds every chapter is
 * opened whatever the progress is. The lock image and background are found by child names, so the
 * button prefab must keep ImageMask/ImageLock and ImageMask/ImageBG.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarsChoise : MonoBehaviour {

    public GameObject[] chapters;

    public void OpenLevels()
    {
        chapters[0].GetComponent<Button>().interactable = true;
        for (int i = 1; i < chapters.Length; i ++ )
        {
            
            // Every chapter tests pack 0, so all later chapters open together once its
            // currentHighestLevel reaches 6 or more.
            if (PlayerData.levelPackInformation.levelPackInfo[0].currentHighestLevel > 5)
            {
                chapters[i].transform.Find("ImageMask").Find("ImageLock").GetComponent<Image>().enabled = false;
                chapters[i].transform.Find("ImageMask").Find("ImageBG").GetComponent<Image>().color = new Color(1f, 1f, 1f,1f);
                Button b = chapters[i].GetComponent<Button>();
                b.interactable = true;
            }
            else
            {
                chapters[i].transform.Find("ImageMask").Find("ImageLock").GetComponent<Image>().enabled = true;
                Button b = chapters[i].GetComponent<Button>();
                b.interactable = false;
            }
            // This runs after the progress check, so in debug builds it overrides a lock set just
            // above.
            if (Debug.isDebugBuild)
            {
                chapters[i].transform.Find("ImageMask").Find("ImageLock").GetComponent<Image>().enabled = false;
                chapters[i].transform.Find("ImageMask").Find("ImageBG").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                Button b = chapters[i].GetComponent<Button>();
                b.interactable = true;
            }
        }

    }

}
