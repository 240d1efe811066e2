// Stand-ins for the ad plug-in's components (banner, interstitial and rewarded ads). There is no ad
// network: each call prints one line, an interstitial closes as soon as it is shown, and a rewarded
// ad counts as watched.
using System;
using UnityEngine;

public class AdMob : MonoBehaviour
{
    public void RequestBanner() => Debug.Log("AdMob: banner requested");
}

public class AdMob_Interstitial : MonoBehaviour
{
    bool loaded;

    /// <summary>Called when an interstitial closes: loads the next one.</summary>
    public void HandleAdClosed()
    {
        loaded = true;
        Debug.Log("AdMob: interstitial loaded");
    }

    public void InterstitialShow()
    {
        if (!loaded)
        {
            Debug.Log("AdMob: no interstitial loaded");
            return;
        }
        loaded = false;
        Debug.Log("AdMob: interstitial shown and closed");
        HandleAdClosed();
    }
}

public class AdMobReward
{
    public static AdMobReward instance = new AdMobReward();

    public void Show(Action onReward)
    {
        Debug.Log("AdMob: rewarded ad played");
        onReward();
    }
}
