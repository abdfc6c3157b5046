using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pays 1100 gold after a completed rewarded ad.
/// </summary>
public class EarnButton : MonoBehaviour {

    public Text rewardText;
    public Text moneyText;
    Button earnButton;

    void GiveReward()
    {
        PlayerData.Gold += 1100;

        moneyText.text = PlayerData.Gold.ToString();
        // Unsubscribes after paying out, so one watched ad pays once even if the button is pressed
        // again later.
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }

    void OnEnable()
    {
        if (earnButton == null) { earnButton = gameObject.GetComponent<Button>(); }
        // Removing first stops the handler being added twice when the object is enabled again;
        // the button's other listeners stay.
        earnButton.onClick.RemoveListener(EarnButtonHandler);
        earnButton.onClick.AddListener(EarnButtonHandler);
    }

    public void OnDisable()
    {
        earnButton.onClick.RemoveListener(EarnButtonHandler);
    }

    void OnDestroy()
    {
        // The event is static, so a pending ad must not pay into this destroyed button.
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }

    public void EarnButtonHandler()
    {
        // Subscribed once, even when an earlier ad was skipped; GiveReward removes itself after
        // paying.
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
        MIBEVO_Show.IncentivizedComplited += GiveReward;
        
        MIBEVO_Show.Instance.ShowIncentivized();
    }

    void Update()
    {
        // The button can only be pressed while an ad is ready.
        earnButton.interactable = MIBEVO_Show.IncentivizedAvailable;
    }
}
