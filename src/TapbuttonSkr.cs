/*
 * Plays the tap sound on each click of the Button on this object, using GameManager's audio when
 * present and MenuManager's otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapbuttonSkr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Objects without a Button get no listener.
        if (gameObject.GetComponent<Button>())
        {
            gameObject.GetComponent<Button>().onClick.AddListener(TaskOnClick);
        }
    }
    
    void TaskOnClick()
    {
        if (GameManager.instance)
        {
            GameManager.instance.audioManagerMenu.PlayTapSound();
        }
        else if (MenuManager.instance)
        {
            MenuManager.instance.audioManagerMenu.PlayTapSound();

        }
    }
}
