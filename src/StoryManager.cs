/*
 * Shows story dialog popups. Start picks an intro for the scene set by sName and checks storySave
 * flags so that first-time intros appear once per save; a returning player gets a short greeting
 * in the menu. CreateStory builds each popup from the Helper prefab under Resources, sets its text
 * and sets the portrait to stathemSprite or to a random entry of mans. Other scripts, such as
 * GarageManager, call CreateStory directly for their own dialogs.
 */
using UnityEngine;
using UnityEngine.UI;
public class StoryManager : MonoBehaviour {

    public enum SName
    {
        menu,
        port,
        deck
    }
    public Sprite stathemSprite;
    public Sprite[] mans;
    public SName sName;

    // Use this for initialization
    void Start () {
        switch (sName)
        {
            case SName.menu:
                {
                    // The menu flag is set here but not saved in this method, unlike the port and
                    // deck flags below.
                    if (!PlayerData.storySave.firstInGame)
                    {
                        CreateStory("What do we have here? Another rookie wanting to test his metal? I’ve seen a lot of your kind, most of them can’t even handle the qualifiers. If you still want to test your luck - your welcome, sign these papers and go.",true);
                        CreateStory("Welcome to the team! Here’s some cash, go and get yourself a ride.", false);
                        PlayerData.storySave.firstInGame = true;
                    }
                    else
                    {
                        CreateStory("Back for more? Good!Your wheel get rusty in the garage.", false);

                    }
                    break;
                }
            case SName.port:
                {
                    // Shown once per save: the port flag is set and saved right after the dialog is
                    // created.
                    if (!PlayerData.storySave.port)
                    {
                        CreateStory("Welcome to the Rust Coast, where the fresh sea winds meet total chaos and carnage! By the way, one the cars has a genuine bomb, so try to pass it to someone else or your ride will be a short one. Good luck!", true);
                        PlayerData.storySave.port = true;
                        PlayerData.instance.SaveData();
                    }
                    break;
                }
            case SName.deck:
                {
                    if (!PlayerData.storySave.deck)
                    {
                        CreateStory("Prepare to take off! Welcome aboard USS “Battlefield”, where you will fight not only you opponents, but also try not to get in the way of jets taking off. Not to mention that a man overboard will be considered a loser and sink to death.",true);
                        PlayerData.storySave.deck = true;
                        PlayerData.instance.SaveData();
                    }
                    break;
                }
        }

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Shows a dialog only when this manager is set to the deck scene.
    /// </summary>
    public void WinOnDeck()
    {
        if (sName == SName.deck)
        {
            CreateStory("Too bad cars don’t float.Especially for your opponents!", true);

        }

    }
    public void CreateStory(string str,bool isStatham)
    {
        // The prefab must exist at Prefabs/Helper inside a Resources folder.
        GameObject helper = Instantiate(Resources.Load("Prefabs/Helper")) as GameObject;
        helper.GetComponentInChildren<Text>().text = str;
        if (isStatham)
        {
            // The portrait image is found by child position, so the prefab must keep child 1 of
            // child 1.
            helper.transform.GetChild(1).GetChild(1).GetComponentInChildren<Image>().sprite = stathemSprite;
        }
        else
        {
            // The integer overload excludes its upper bound, so any entry of mans can be picked;
            // mans must not be empty.
            helper.transform.GetChild(1).GetChild(1).GetComponentInChildren<Image>().sprite = mans[Random.RandomRange(0, mans.Length)];
        }

    }
}
