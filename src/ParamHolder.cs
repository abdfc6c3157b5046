/*
 * Holds one upgrade parameter's texts and shows or hides its upgrade button through
 * AcrivateUPgrades.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParamHolder : MonoBehaviour {

    public Text paramNowText;
    public Text toUPparam;
    public Text priseToUP;

    public GameObject UpButton;
    public void AcrivateUPgrades(bool activ)
    {
        if(activ)
        {
            UpButton.SetActive(true);
        }
        else
        {
            UpButton.SetActive(false);
        }
    }

}
