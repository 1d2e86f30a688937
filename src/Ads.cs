/*
 * Paces ad requests through one shared instance: each call counts down and returns true once its
 * count reaches zero and a Heyzap ad is ready.
 */
using UnityEngine;
using Heyzap;
public class Ads
{
    public bool isLoaded = false;
    private static Ads sInstance = new Ads();
    private int videoAdCounter = 3;
    private int interstitialAdCounter = 4;
    public static Ads instance
    {
        get
        {
            return sInstance;
        }
    }
    public bool ShowVideoRewardedAd()
    {
        videoAdCounter--;
        // With no ad ready the count stays at or below zero, so the next call that finds an ad
        // returns true.
        if (videoAdCounter <= 0 && HZIncentivizedAd.IsAvailable())
        {
            videoAdCounter = 3;
            return true;
        }
        return false;
    }
    public bool ShowInterstitialAd()
    {
        interstitialAdCounter--;
        if (interstitialAdCounter <= 0&&HZInterstitialAd.IsAvailable())
        {
            interstitialAdCounter = 4;
            return true;
        }
        return false;
    }
}
