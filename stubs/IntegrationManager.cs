// Stand-in for the ad and billing services, which are not part of this project and are not rebuilt:
// a purchase answers unpaid, a rewarded video plays to its end at once, and an ad is only reported.
using System;
using UnityEngine;

public class IntegrationManager : Singleton<IntegrationManager>
{
    /// <summary>
    /// Only a test's own call sets this; a purchase is paid only then.
    /// </summary>
    internal bool paysForTest;

    public void PurchaseProduct(string productId, Action onPurchased)
    {
        if (!paysForTest)
        {
            Debug.Log("The purchase of " + productId + " was not paid");
            return;
        }
        Debug.Log("The purchase of " + productId + " was paid");
        onPurchased();
    }

    public void ShowRewardedVideo(Action onRewarded)
    {
        Debug.Log("The rewarded video played to its end");
        onRewarded();
    }

    public void AdsPlacement(eventcall placement)
    {
        Debug.Log(PlayerPrefs.GetInt("remove_ads") == 1 ? "Ads are removed" : "Interstitial ad: " + placement);
    }
}
