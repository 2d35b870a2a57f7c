// Stands in for the ad network SDK. The ad service is not rebuilt: a rewarded video is ready
// unless the RewardedVideoReady setting is false, and showing one reports it watched at once.
// Interstitials and ad requests are counted and printed.
using System;
using UnityEngine;

public static class AdNetwork
{
    /// <summary>
    /// Setting: false makes the rewarded video not ready.
    /// </summary>
    public static bool RewardedVideoReady = true;

    public static int InterstitialsShown;
    public static int AdRequests;

    public static bool IsRewardedVideoReady()
    {
        return RewardedVideoReady;
    }

    /// <summary>
    /// When ready, the video is shown and onWatched is called as it ends; otherwise nothing.
    /// </summary>
    public static void ShowRewardedVideo(Action onWatched)
    {
        if (!RewardedVideoReady)
        {
            Debug.Log("Ads: no rewarded video ready");
            return;
        }
        Debug.Log("Ads: rewarded video watched");
        if (onWatched != null)
        {
            onWatched();
        }
    }

    public static void ShowInterstitial()
    {
        InterstitialsShown++;
        Debug.Log("Ads: interstitial shown");
    }

    public static void LoadAds()
    {
        AdRequests++;
        Debug.Log("Ads: ads requested");
    }
}
