// Stand-ins for the ad services: MIBEVO_Show, a rewarded ad that is always ready and, when shown,
// completes at once; GMHZ_Show, an interstitial ad that only logs that it was shown.
using System;
using UnityEngine;

public class MIBEVO_Show
{
    public static MIBEVO_Show Instance { get; } = new MIBEVO_Show();
    public static bool IncentivizedAvailable => true;
    public static event Action IncentivizedComplited;

    public void ShowIncentivized()
    {
        Debug.Log("rewarded ad shown");
        IncentivizedComplited?.Invoke();
    }
}

public class GMHZ_Show
{
    public static GMHZ_Show Instance { get; } = new GMHZ_Show();

    public void ShowNow() => Debug.Log("interstitial ad shown");
}
