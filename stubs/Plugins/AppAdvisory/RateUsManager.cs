// Stand-in for the rate-us prompt asset: it logs that the prompt was shown.
using UnityEngine;

namespace AppAdvisory.VSRATE
{
    public class RateUsManager
    {
        public static void ShowRateUsMessage() => Debug.Log("rate us prompt");
    }
}
