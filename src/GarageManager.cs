/*
 * Runs the garage screen: browsing the cars of one class, stepping between the three classes,
 * buying, and starting a career match with the chosen car. ShowGarage is the entry point.
 * curretCarInt and currntCarClass pick both a scene model through carsInScene and a saved record
 * through currentCarInfo, so both lists must keep the same order. The Refrech methods redraw
 * buttons and labels from that state. Body-kit mode hides the garage controls until it is toggled
 * off. While the garage is enabled, gold changes redraw the buy button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class GarageManager : MonoBehaviour {
    public UpgradeManager upgradeManager;
    public Text DownText;
    public GameObject coinImage;
    public GameObject garageCanvas;
    /// <summary>
    /// Index into the current class's cars. It is -1 only for a moment, before ShowNextCar(true)
    /// moves it to 0.
    /// </summary>
    public int curretCarInt;

    public CarClass currntCarClass;

    public List<CarsInScnens> carsInScene;



    public Text GoldText;

    public bool startMission;

    public StoryManager storyManager;

    public CarInfo currentCarInfo
    {
        // The index is shared with CurrentCarsInScene().cars, so the pack's carInfo order must
        // match the scene models.
        get { return PlayerData.carInformation.GetCarPack(currntCarClass).carInfo[curretCarInt]; }
        set { PlayerData.carInformation.GetCarPack(currntCarClass).carInfo[curretCarInt] = value; }
    }
    public GameObject BuyButton;
    public Button BuyButtonButton;
    public Text BuyButtonText;



    public GameObject leftCarButton;
    public GameObject rigthCarButton;

    public Text CarClassText;

    public GameObject CarClassButtonRight;
    public GameObject CarClassButtonLeft;
    public GameObject bodyKitButton;
    public Text bodyKitButtonText;
    public GameObject bodyKitCanvas;
    bool OnBodyKits;

    /// <summary>
    /// Gold can change while the garage is open, such as by Earn, so the buy button follows it.
    /// </summary>
    void OnEnable()
    {
        PlayerData.OnGoldChanged += OnGoldChanged;
    }

    void OnDisable()
    {
        PlayerData.OnGoldChanged -= OnGoldChanged;
    }

    void OnGoldChanged()
    {
        // Body-kit mode hides the buy button, and a refresh would bring it back, so gold changes
        // are ignored there.
        if (!OnBodyKits)
        {
            RefrechBuyButton();
        }
    }

    public void UpdateGoldText()
    {
        // What is in memory is current: every save writes it, and so does quitting.
        GoldText.text = PlayerData.Gold.ToString();
    }
    public void ShowNextCar(bool right)
    {
        if (right)
        {
            // Browsing stops at the last car and does not wrap around.
            if (curretCarInt != CurrentCarsInScene().cars.Length - 1)
            {
                offAllCars();
                curretCarInt++;
                CurrentCarsInScene().cars[curretCarInt].Active();

                RefrechUpgradesButtons();
                RefrechBuyButton();

                RefrechCarSlipButtons();
            }
        }
        else
        {
            if(curretCarInt > 0)
            {
                offAllCars();
                curretCarInt --;
                CurrentCarsInScene().cars[curretCarInt].Active();
                RefrechUpgradesButtons();
                RefrechBuyButton();
                RefrechCarSlipButtons();
            }
        }
    }

    public CarsInScnens CurrentCarsInScene()
    {
       // Returns the first entry for the current class, so each class the garage can show needs an
       // entry in carsInScene.
       return carsInScene.FirstOrDefault(cars => cars.carClass == currntCarClass);
    }

    void offAllCars()
    {
        foreach (CarsInScnens cars in carsInScene)
        {
            cars.offAll();
        }
    }
   
	public void ShowGarage(CarClass carClass,bool startMission)
    {
        UpdateGoldText();
        // Starting at -1 lets ShowNextCar(true) step to 0 and show the first car; that needs the
        // class to have at least one car.
        curretCarInt = -1;
        currntCarClass = carClass;
        this.startMission = startMission;
        ShowNextCar(true);
        garageCanvas.SetActive(true);

        // SetUPBodyKitMenu then either redraws the garage controls or, if body-kit mode is still
        // on from before, hides them again.
        RefrechBuyButton();
        SetUPBodyKitMenu();
        RefrechClassButtons();
        RefrechClassText();
        
    }
    

    void RefrechBuyButton()
    {
        if (currentCarInfo.Bought)
        {
            // An owned car gets a Start Derby button only when the garage was opened to start a
            // match and its class is the one picked in the menu; otherwise the button is hidden.
            if (startMission && currntCarClass == MenuManager.instance.curretCarClassSelekt)
            {
                BuyButton.SetActive(true);
                BuyButtonButton.interactable = true;
                BuyButtonText.text = "Start Derby";
                DownText.text = "This is your current car";
                coinImage.SetActive(false);
            }
            else
            {
                BuyButton.SetActive(false);
                DownText.text = "This is your current car";
            }
        }
        else
        {
             BuyButton.SetActive(true);
             BuyButtonText.text = currentCarInfo.Price.ToString();
             coinImage.SetActive(true);
             DownText.text = "Buy this car";
            // A price equal to the gold held is affordable.
            if (currentCarInfo.Price <= PlayerData.Gold)
             {
                 BuyButtonButton.interactable = true;
             }
            else
             {
                 BuyButtonButton.interactable = false;
             }
        }

    }

    /// <summary>
    /// One button with two roles: it starts the match for an owned car in the matching class, or
    /// buys an unowned car the player can afford.
    /// </summary>
    public void OnBuyButton()
    {
        if (currentCarInfo.Bought)
        {
            Debug.Log(222);
            if(startMission && currntCarClass == MenuManager.instance.curretCarClassSelekt)
            {
                // The previous selection is cleared before this car and its pack are marked
                // current, and the choice is saved before the arena loads.
                PlayerData.carInformation.ClearCurrent();
                PlayerData.carInformation.GetCarOfType(currentCarInfo.type, currntCarClass).current = true;
                PlayerData.carInformation.GetCarPack(currntCarClass).curretClass = true;
                PlayerData.instance.SaveData();


                MenuManager.instance.Loadlevel();
                MenuManager.instance.audioManagerMenu.startSound.Play();
            }
            else
            {
                Debug.Log("ER!");
            }
        }
        else
        {
            if (currentCarInfo.Price <= PlayerData.Gold)
            {
                BuyCar();
            }
            else
            {
                Debug.Log("ER!");
            }
        }
    }

    /// <summary>
    /// Checks the price again because this can be called apart from OnBuyButton. Gold is taken and
    /// saved together with the story flags once the dialogs are made.
    /// </summary>
    void BuyCar()
    {
        if (currentCarInfo.Price <= PlayerData.Gold)
        {
            // The saved record is found by car type and class rather than by index.
            PlayerData.carInformation.GetCarOfType(currentCarInfo.type, currntCarClass).Bought = true;
            PlayerData.Gold -= currentCarInfo.Price;
            UpdateGoldText();
            MenuManager.instance.audioManagerMenu.buyCarSound.Play();

            RefrechBuyButton();
            RefrechUpgradesButtons();
            // Each story dialog appears once per save: its flag is set right after the dialog is
            // made and is saved with the purchase below.
            if (currntCarClass == CarClass.monsterTrack && !PlayerData.storySave.buyMonsterTrack)
            {
                storyManager.CreateStory("Big toys for big boys!", false);
                PlayerData.storySave.buyMonsterTrack = true;
            }
            if (currntCarClass == CarClass.tracks && !PlayerData.storySave.buyTrack)
            {
                storyManager.CreateStory("Do you want to crash this ? Because we do.", false);
                PlayerData.storySave.buyTrack = true;
            }
            PlayerData.instance.SaveData();
        }
        else
        {

        }
        
        
    }

    void RefrechUpgradesButtons()
    {
        upgradeManager.UpgradeStats();

    }

    public void OnRightCarButton(bool right)
    {
        ShowNextCar(right);
        RefrechCarSlipButtons();
    }

    private void RefrechCarSlipButtons()
    {
        if(curretCarInt == 0)
        {
            leftCarButton.SetActive(false);
        }
        else
        {
            leftCarButton.SetActive(true);
        }
        if (curretCarInt >= CurrentCarsInScene().cars.Length - 1)
        {
            rigthCarButton.SetActive(false);
        }
        else
        {
            rigthCarButton.SetActive(true);
        }
    }

    /// <summary>
    /// The classes run derbu, monsterTrack, tracks with no wrap; each step resets the car index to
    /// -1 and shows the class's first car.
    /// </summary>
    public void ShowNextClass(bool right)
    {
        if (right)
        {
            if (currntCarClass == CarClass.derbu)
            {
                currntCarClass = CarClass.monsterTrack;

                RefrechClassText();
                RefrechClassButtons();
                curretCarInt = -1;
                ShowNextCar(true);
            }
            else if(currntCarClass == CarClass.monsterTrack)
            {
                currntCarClass = CarClass.tracks;
                RefrechClassText();
                RefrechClassButtons();
                curretCarInt = -1;
                ShowNextCar(true);
            }
        }
        else
        {
            if (currntCarClass == CarClass.tracks)
            {
                currntCarClass = CarClass.monsterTrack;
                RefrechClassText();
                RefrechClassButtons();
                curretCarInt = -1;
                ShowNextCar(true);
            }
            else
            {
                if(currntCarClass == CarClass.monsterTrack)
                {
                    currntCarClass = CarClass.derbu;
                    RefrechClassText();
                    RefrechClassButtons();
                    curretCarInt = -1;
                    ShowNextCar(true);
                }
            }
        }

    }

    private void RefrechClassButtons()
    {
        // While starting a match, both class arrows are hidden, so the player stays in the class
        // picked in the menu.
        if (!startMission)
        {
            switch (currntCarClass)
            {
                case CarClass.derbu:
                    {
                        CarClassButtonRight.SetActive(true);
                        CarClassButtonLeft.SetActive(false);
                        break;
                    }
                case CarClass.monsterTrack:
                    {
                        CarClassButtonRight.SetActive(true);
                        CarClassButtonLeft.SetActive(true);
                        break;
                    }
                case CarClass.tracks:
                    {
                        CarClassButtonRight.SetActive(false);
                        CarClassButtonLeft.SetActive(true);
                        break;
                    }
            }
        }
        else
        {
            CarClassButtonRight.SetActive(false);
            CarClassButtonLeft.SetActive(false);
        }
    }

    private void RefrechClassText()
    {
        // These labels match the ones MenuManager.SetCarType uses for the same classes.
        switch (currntCarClass)
        {
            case CarClass.derbu:
                {
                    CarClassText.text = "Thrasher Truck";
                    break;
                }
            case CarClass.monsterTrack:
                {
                    CarClassText.text = "Monster Trucks";
                    break;
                }
            case CarClass.tracks:
                {
                    CarClassText.text = "Derby Trucks";
                    break;
                }
            
        }

    }

    public void SetUPBodyKitMenu()
    {
        // Leaving body-kit mode runs every garage refresh again, which restores the buttons hidden
        // below.
        if (!OnBodyKits)
        {
            bodyKitCanvas.SetActive(false);
            bodyKitButtonText.text = "Body kits";
            RefrechUpgradesButtons();
            RefrechBuyButton();
            RefrechCarSlipButtons();
            RefrechClassButtons();
        }
        else
        {
            bodyKitCanvas.SetActive(true);

            bodyKitButtonText.text = "Garage";

            // The buy button, car arrows and class arrows are hidden, so the car can't change
            // while its kits are being edited.
            BuyButton.SetActive(false);
            rigthCarButton.SetActive(false);
            leftCarButton.SetActive(false);
            CarClassButtonRight.SetActive(false);
            CarClassButtonLeft.SetActive(false);
            upgradeManager.ToBodyKits();
        }
    }

    /// <summary>
    /// Toggles between garage and body-kit mode and redraws for the new mode.
    /// </summary>
    public void SetBodyKitMenu()
    {
        OnBodyKits = !OnBodyKits;
        SetUPBodyKitMenu();
    }
}

/// <summary>
/// Pairs a car class with its scene models. The position of a model in cars is the index
/// GarageManager also uses for the saved car data.
/// </summary>
[System.Serializable]
public class CarsInScnens
{
    public CarClass carClass;
    public CarInMenu[] cars;

    public void offAll()
    {
        foreach(CarInMenu car in cars)
        {
            car.self.SetActive(false);
        }
    }
}
