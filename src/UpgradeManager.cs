/*
 * Drives the garage upgrade screen for the car GarageManager has selected: it shows each stat's
 * current value, the next upgrade's gain and price, and the three body kit tiers of the chosen
 * slot, then takes gold and raises the level when a button is pressed. Each purchase changes the
 * CarInfo that GarageManager.currentCarInfo returns, calls PlayerData.instance.SaveData and
 * redraws the screen so the numbers and the car model match. Upgrade levels run from 0 to 20 at
 * level*50+150 gold, and kit tiers from 0 to 3 at fixed prices per slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    /// <summary>
    /// Source of the selected car; every read goes through currentCarInfo, so the screen follows
    /// whatever car it has selected.
    /// </summary>
    public GarageManager garageManager;

    private int curretCar;
    private CarClass curretCarClass;
    /// <summary>
    /// Starts true and gates the buy buttons in UpgradeStats; while it is false the stats still
    /// show but no button is offered.
    /// </summary>
    private bool onUpgradeMeny = true;

    /// <summary>
    /// Each holds a stat's current value text, its gain text, its price text and its buy button.
    /// </summary>
    public ParamHolder DMG;
    public ParamHolder engene;
    public ParamHolder HP;
    public ParamHolder protect;
    public ParamHolder sterlings;

    /// <summary>
    /// The three kit slots on screen, picture and price-or-"Bought" label, with index 0 to 2
    /// standing for tiers 1 to 3.
    /// </summary>
    public Image[] downImage;
    public Text[] downTexts;

    /// <summary>
    /// Three sprites per kit category, one per tier.
    /// </summary>
    public Sprite[] frontBampers;
    public Sprite[] porogi;
    public Sprite[] rearBampers;

    /// <summary>
    /// Selected kit category: 0 front bumper, 1 porogi, 2 rear bumper, whose tier is stored in
    /// bodyKits.button.
    /// </summary>
    private int curretBodyKits;

    /// <summary>
    /// Redraws the stat view; call it after the selected car or any of its levels changes.
    /// </summary>
    public void UpgradeStats() 
    {
        curretCar = garageManager.curretCarInt;
        curretCarClass = garageManager.currntCarClass;
        // A car that isn't bought gets its values shown but no buy buttons.
        if(onUpgradeMeny && garageManager.currentCarInfo.Bought)
        {
            if (garageManager.currentCarInfo.DMGUpgrade < 20)
            {

                // The "+20" shown matches the per-level step in the damage formula below.
                DMG.toUPparam.text = "+20";
                DMG.UpButton.SetActive(true);
                // The price grows by 50 per level: level 0 costs 150, level 5 costs 400, level 19
                // costs 1100; at 20 the button hides.
                DMG.priseToUP.text = (garageManager.currentCarInfo.DMGUpgrade * 50 + 150).ToString();
            }
            else
            {
                DMG.toUPparam.text = string.Empty;
                DMG.UpButton.SetActive(false);
            }
            if (garageManager.currentCarInfo.EngineUpgrade < 20)
            {
                engene.toUPparam.text = "+30";
                engene.UpButton.SetActive(true);
                engene.priseToUP.text = (garageManager.currentCarInfo.EngineUpgrade * 50 + 150).ToString();
            }
            else
            {
                engene.toUPparam.text = string.Empty;
                engene.UpButton.SetActive(false);
            }
            if (garageManager.currentCarInfo.HPUpgrade < 20)
            {
                HP.toUPparam.text = "+30";
                HP.UpButton.SetActive(true);
                HP.priseToUP.text = (garageManager.currentCarInfo.HPUpgrade * 50 + 150).ToString();
            }
            else
            {
                HP.toUPparam.text = string.Empty;
                HP.UpButton.SetActive(false);
            }
            if (garageManager.currentCarInfo.ProtectUpgrade < 20)
            {
                protect.toUPparam.text = "+0.5 %";
                protect.UpButton.SetActive(true);
                protect.priseToUP.text = (garageManager.currentCarInfo.ProtectUpgrade * 50 + 150).ToString();
            }
            else
            {
                protect.toUPparam.text = string.Empty;
                protect.UpButton.SetActive(false);
            }
            if (garageManager.currentCarInfo.SteerUpgrade < 20)
            {
                sterlings.toUPparam.text = "+20";
                sterlings.UpButton.SetActive(true);
                sterlings.priseToUP.text = (garageManager.currentCarInfo.SteerUpgrade * 50 + 150).ToString();
            }
            else
            {
                sterlings.toUPparam.text = string.Empty;
                sterlings.UpButton.SetActive(false);
            }
        }
        else 
        {
            DMG.toUPparam.text = string.Empty;
            engene.toUPparam.text = string.Empty;
            HP.toUPparam.text = string.Empty;
            protect.toUPparam.text = string.Empty;
            sterlings.toUPparam.text = string.Empty;
            
            DMG.UpButton.SetActive(false);
            engene.UpButton.SetActive(false);
            HP.UpButton.SetActive(false);
            protect.UpButton.SetActive(false);
            sterlings.UpButton.SetActive(false);
        }

        // Damage is base + level*20 + (base + level*30) * front tier * 0.03; with base 100, level
        // 2 and front tier 1 that is 100 + 40 + 160*0.03 = 144.8, so the text can show decimals.
        DMG.paramNowText.text = (garageManager.currentCarInfo.dmgOriginal + garageManager.currentCarInfo.DMGUpgrade * 20+(garageManager.currentCarInfo.dmgOriginal+(garageManager.currentCarInfo.DMGUpgrade*30))*(garageManager.currentCarInfo.bodyKits.front*0.03)).ToString();
        engene.paramNowText.text = (garageManager.currentCarInfo.engineOriginal + garageManager.currentCarInfo.EngineUpgrade * 30).ToString();
        // HP adds 30 per level, 150 per rear bumper tier and 350 per porogi tier; with base 500,
        // level 1, rear tier 2 and porogi tier 1 that is 500 + 30 + 300 + 350 = 1180.
        HP.paramNowText.text = (garageManager.currentCarInfo.hpOriginal + garageManager.currentCarInfo.HPUpgrade * 30+ garageManager.currentCarInfo.bodyKits.button*150+garageManager.currentCarInfo.bodyKits.porogi*350).ToString();
        // Protection adds 0.5 per level plus (dmgOriginal + DMGUpgrade*0.5) scaled by 1% per front
        // tier and per rear tier; with base 10, level 2, dmgOriginal 100, DMGUpgrade 0 and front
        // tier 1 that is 10 + 1 + 1 = 12 %.
        protect.paramNowText.text = (garageManager.currentCarInfo.protectOriginal + garageManager.currentCarInfo.ProtectUpgrade * 0.5+(garageManager.currentCarInfo.dmgOriginal+(garageManager.currentCarInfo.DMGUpgrade*0.5))*(garageManager.currentCarInfo.bodyKits.front*0.01)+ (garageManager.currentCarInfo.dmgOriginal + (garageManager.currentCarInfo.DMGUpgrade * 0.5)) * (garageManager.currentCarInfo.bodyKits.button * 0.01)).ToString()+" %";
        sterlings.paramNowText.text = (garageManager.currentCarInfo.steerOriginal + garageManager.currentCarInfo.SteerUpgrade * 20).ToString();
        
        // Also refreshes the kit pieces on the car model.
        UpSeeBodyKits();
    }

    /// <summary>
    /// id picks the stat: 0 damage, 1 engine, 2 HP, 3 protection, 4 steering; any other id does
    /// nothing.
    /// </summary>
    public void Upgrade(int id)
    {
        switch (id)
        {
            case 0:
                // Checks only price and the 20 cap; UpgradeStats offers the button only for a
                // bought car.
                if (PlayerData.Gold >= (garageManager.currentCarInfo.DMGUpgrade * 50 + 150) && garageManager.currentCarInfo.DMGUpgrade < 20)
                {
                    MenuManager.instance.audioManagerMenu.upgradeSound.Play();
                    // The price is read before the level rises, so level 4 costs 4*50+150 = 350
                    // and then becomes 5; going through Gold also fires OnGoldChanged.
                    PlayerData.Gold -= (garageManager.currentCarInfo.DMGUpgrade * 50 + 150);
                    garageManager.currentCarInfo.DMGUpgrade += 1;
                    // Writes the new gold and level together right after the change.
                    PlayerData.instance.SaveData();
                    garageManager.UpdateGoldText();
                    // Redraws with the new level, so the next price shown is 50 higher.
                    UpgradeStats();
                }
                break;
            case 1:
                // Same steps as case 0, for the engine level.
                if (PlayerData.Gold >= (garageManager.currentCarInfo.EngineUpgrade * 50 + 150) && garageManager.currentCarInfo.EngineUpgrade < 20)
                {
                    MenuManager.instance.audioManagerMenu.upgradeSound.Play();
                    PlayerData.Gold -= (garageManager.currentCarInfo.EngineUpgrade * 50 + 150);
                    garageManager.currentCarInfo.EngineUpgrade += 1;
                    PlayerData.instance.SaveData();
                    garageManager.UpdateGoldText();
                    UpgradeStats();
                }
                break;
            case 2:
                if (PlayerData.Gold >= (garageManager.currentCarInfo.HPUpgrade * 50 + 150) && garageManager.currentCarInfo.HPUpgrade < 20)
                {
                    MenuManager.instance.audioManagerMenu.upgradeSound.Play();
                    PlayerData.Gold -= (garageManager.currentCarInfo.HPUpgrade * 50 + 150);
                    garageManager.currentCarInfo.HPUpgrade += 1;
                    PlayerData.instance.SaveData();
                    garageManager.UpdateGoldText();
                    UpgradeStats();
                }
                break;
            case 3:
                if (PlayerData.Gold >= (garageManager.currentCarInfo.ProtectUpgrade * 50 + 150) && garageManager.currentCarInfo.ProtectUpgrade < 20)
                {
                    MenuManager.instance.audioManagerMenu.upgradeSound.Play();
                    PlayerData.Gold -= (garageManager.currentCarInfo.ProtectUpgrade * 50 + 150);
                    garageManager.currentCarInfo.ProtectUpgrade += 1;
                    PlayerData.instance.SaveData();
                    garageManager.UpdateGoldText();
                    UpgradeStats();
                }
                break;
            case 4:
                if (PlayerData.Gold >= (garageManager.currentCarInfo.SteerUpgrade * 50 + 150) && garageManager.currentCarInfo.SteerUpgrade < 20)
                {
                    MenuManager.instance.audioManagerMenu.upgradeSound.Play();
                    PlayerData.Gold -= (garageManager.currentCarInfo.SteerUpgrade * 50 + 150);
                    garageManager.currentCarInfo.SteerUpgrade += 1;
                    PlayerData.instance.SaveData();
                    garageManager.UpdateGoldText();
                    UpgradeStats();
                }
                break;
        }
    }

    /// <summary>
    /// Switches to the kit view: hides the stat buy buttons and gains, then opens on the front
    /// bumper category.
    /// </summary>
    public void ToBodyKits() 
    {
        DMG.UpButton.SetActive(false);
        engene.UpButton.SetActive(false);
        HP.UpButton.SetActive(false);
        protect.UpButton.SetActive(false);
        sterlings.UpButton.SetActive(false);
        DMG.toUPparam.text = string.Empty;
        engene.toUPparam.text = string.Empty;
        HP.toUPparam.text = string.Empty;
        protect.toUPparam.text = string.Empty;
        sterlings.toUPparam.text = string.Empty;
        curretBodyKits = 0;
        BodyKitsUpgrades();
        UpSeeBodyKits();
    }

    /// <summary>
    /// Shows the current truck's kits on its menu model.
    /// </summary>
    public void UpSeeBodyKits() 
    {
        // The model is picked from the scene's cars list by curretCarInt, so that list must follow
        // the same order as GarageManager's index.
        garageManager.CurrentCarsInScene().cars[garageManager.curretCarInt].ditalsHolder.SetUPElements(garageManager.currentCarInfo.bodyKits);
    }
    
    /// <summary>
    /// Redraws the kit slots for curretBodyKits and the stats the kits change; a category outside 0
    /// to 2 leaves the slots as they were.
    /// </summary>
    public void BodyKitsUpgrades() 
    {
        // Refreshes gold first, since each purchase in UpgradeBodyKitDown ends here.
        garageManager.UpdateGoldText();
        int ownedTier = 0;
        switch (curretBodyKits)
        {
            case 0:
                downImage[0].sprite = frontBampers[0];
                downImage[1].sprite = frontBampers[1];
                downImage[2].sprite = frontBampers[2];
                ownedTier = garageManager.currentCarInfo.bodyKits.front;
                // A slot shows its price while the owned tier is below its own tier; with front
                // tier 2, slots 0 and 1 read "Bought" and slot 2 reads 23500.
                if (ownedTier < 1)
                    downTexts[0].text = 7500.ToString();
                else
                    downTexts[0].text = "Bought";

                if (ownedTier < 2)
                    downTexts[1].text = 15500.ToString();
                else
                    downTexts[1].text = "Bought";

                if (ownedTier < 3)
                    downTexts[2].text = 23500.ToString();
                else
                    downTexts[2].text = "Bought";
                break;
            // Porogi: the tier adds 350 HP per step.
            case 1:
                downImage[0].sprite = porogi[0];
                downImage[1].sprite = porogi[1];
                downImage[2].sprite = porogi[2];
                ownedTier = garageManager.currentCarInfo.bodyKits.porogi;
                if (ownedTier < 1)
                    downTexts[0].text = 13500.ToString();
                else
                    downTexts[0].text = "Bought";

                if (ownedTier < 2)
                    downTexts[1].text = 27500.ToString();
                else
                    downTexts[1].text = "Bought";

                if (ownedTier < 3)
                    downTexts[2].text = 33500.ToString();
                else
                    downTexts[2].text = "Bought";

                break;
            // Rear bumper: the tier is stored in bodyKits.button and adds 150 HP and 1% protection
            // per step.
            case 2:
                downImage[0].sprite = rearBampers[0];
                downImage[1].sprite = rearBampers[1];
                downImage[2].sprite = rearBampers[2];
                ownedTier = garageManager.currentCarInfo.bodyKits.button;
                if (ownedTier < 1)
                    downTexts[0].text = 9200.ToString();
                else
                    downTexts[0].text = "Bought";

                if (ownedTier < 2)
                    downTexts[1].text = 17800.ToString();
                else
                    downTexts[1].text = "Bought";

                if (ownedTier < 3)
                    downTexts[2].text = 28000.ToString();
                else
                    downTexts[2].text = "Bought";

                break;
        }

        // Kits change damage, HP and protection, so the stats are redrawn with the same formulas
        // as UpgradeStats.
        DMG.paramNowText.text = (garageManager.currentCarInfo.dmgOriginal + garageManager.currentCarInfo.DMGUpgrade * 20 + (garageManager.currentCarInfo.dmgOriginal + (garageManager.currentCarInfo.DMGUpgrade * 30)) * (garageManager.currentCarInfo.bodyKits.front * 0.03)).ToString();
        engene.paramNowText.text = (garageManager.currentCarInfo.engineOriginal + garageManager.currentCarInfo.EngineUpgrade * 30).ToString();
        HP.paramNowText.text = (garageManager.currentCarInfo.hpOriginal + garageManager.currentCarInfo.HPUpgrade * 30 + garageManager.currentCarInfo.bodyKits.button * 150 + garageManager.currentCarInfo.bodyKits.porogi * 350).ToString();
        protect.paramNowText.text = (garageManager.currentCarInfo.protectOriginal + garageManager.currentCarInfo.ProtectUpgrade * 0.5 + (garageManager.currentCarInfo.dmgOriginal + (garageManager.currentCarInfo.DMGUpgrade * 0.5)) * (garageManager.currentCarInfo.bodyKits.front * 0.01) + (garageManager.currentCarInfo.dmgOriginal + (garageManager.currentCarInfo.DMGUpgrade * 0.5)) * (garageManager.currentCarInfo.bodyKits.button * 0.01)).ToString() + " %";
        sterlings.paramNowText.text = (garageManager.currentCarInfo.steerOriginal + garageManager.currentCarInfo.SteerUpgrade * 20).ToString();

        UpSeeBodyKits();
        
    }

    /// <summary>
    /// Called by the category buttons: 0 front, 1 porogi, 2 rear.
    /// </summary>
    public void BodyKitsShoiseButton(int id) 
    {
        curretBodyKits = id;
        BodyKitsUpgrades();
    }

    /// <summary>
    /// Buys tier id+1 in the selected category and sets it straight to that value; buying front
    /// slot 2 at tier 0 costs 23500 and marks all three slots "Bought".
    /// </summary>
    public void UpgradeBodyKitDown(int id) 
    {
        Debug.Log(curretBodyKits);
        Debug.Log(id);

        int ownedTier = 0;
        switch (curretBodyKits)
        {
            case 0:
                ownedTier = garageManager.currentCarInfo.bodyKits.front;
                switch (id)
                {
                    case 0:
                        // Allowed only while the owned tier is below the slot's, so a tier never
                        // goes down.
                        if (ownedTier < 1 && PlayerData.Gold >= 7500) 
                        {
                            PlayerData.Gold -= 7500;
                            // Set directly to the slot's tier, not incremented.
                            garageManager.currentCarInfo.bodyKits.front = 1;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                    case 1:
                        if (ownedTier < 2 && PlayerData.Gold >= 15500)
                        {
                            PlayerData.Gold -= 15500;
                            garageManager.currentCarInfo.bodyKits.front = 2;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                    case 2:
                        if (ownedTier < 3 && PlayerData.Gold >= 23500)
                        {
                            PlayerData.Gold -= 23500;
                            garageManager.currentCarInfo.bodyKits.front = 3;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                }
                break;
            // Porogi, the same rule as the front bumper with its own prices.
            case 1:
                 ownedTier = garageManager.currentCarInfo.bodyKits.porogi;
                switch (id)
                {
                    case 0:
                        if (ownedTier < 1 && PlayerData.Gold >= 13500)
                        {
                            PlayerData.Gold -= 13500;
                            garageManager.currentCarInfo.bodyKits.porogi = 1;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                    case 1:
                        if (ownedTier < 2 && PlayerData.Gold >= 27500)
                        {
                            PlayerData.Gold -= 27500;
                            garageManager.currentCarInfo.bodyKits.porogi = 2;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                    case 2:
                        if (ownedTier < 3 && PlayerData.Gold >= 33500)
                        {
                            PlayerData.Gold -= 33500;
                            garageManager.currentCarInfo.bodyKits.porogi = 3;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                }

                break;
            // Rear bumper, tier kept in bodyKits.button.
            case 2:
                ownedTier = garageManager.currentCarInfo.bodyKits.button;
                Debug.Log(ownedTier);
                switch (id)
                {
                    case 0:
                        if (ownedTier < 1 && PlayerData.Gold >= 9200)
                        {
                            PlayerData.Gold -= 9200;
                            garageManager.currentCarInfo.bodyKits.button = 1;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                    case 1:
                        if (ownedTier < 2 && PlayerData.Gold >= 17800)
                        {
                            PlayerData.Gold -= 17800;
                            garageManager.currentCarInfo.bodyKits.button = 2;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                    case 2:
                        if (ownedTier < 3 && PlayerData.Gold >= 28000)
                        {
                            PlayerData.Gold -= 28000;
                            garageManager.currentCarInfo.bodyKits.button = 3;
                            PlayerData.instance.SaveData();
                            BodyKitsUpgrades();
                        }
                        break;
                }

                break;

        }
    }
}
