using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Sits on the story dialog prefab: the game pauses while the dialog is open and resumes when
/// OffPause is called.
/// </summary>
public class Hepler : MonoBehaviour {


    void Start()
    {
        Time.timeScale = 0;
    }

    public void OffPause()
    {
        Time.timeScale = 1;
    }
    // Update is called once per frame
    void Update () {
	
	}
}
