// Stand-in for the ad service: answers its two settings and logs an interstitial instead of
// showing one.
using UnityEngine;

public class AdManager : ALRORIOSingleton<AdManager>
{
    public bool interstitialOnWin;
    public bool interstitialOnFailed;

    public bool IsInterstitialOnWin()
    {
        return interstitialOnWin;
    }

    public bool IsInterstitialOnFailed()
    {
        return interstitialOnFailed;
    }

    public void DisplayInterstitial()
    {
        Debug.Log("AD: interstitial shown");
    }
}
