/*
 * Keeps one interstitial ad loaded through the Google Mobile Ads SDK and pauses Game's timer while
 * an ad is open. Closing the ad or leaving the app through it resumes the timer and loads a fresh
 * ad. A failed load is retried only when Show is next called.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class SimpleAds
{
    InterstitialAd interstitial;
    bool fail = false;

    string appId;
    string adUnitId;

    public SimpleAds()
    {
        appId = "YOUR_ADMOB_APP_ID";
        adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        MobileAds.Initialize(appId);
        MobileAds.SetiOSAppPauseOnBackground(false);
        Load();
    }

 
    public void OnAdClosed(object sender, System.EventArgs args)
    {
        Load();
        Game.doTimer = true;
    }

    public void OnAdFailedToLoad(object sender, System.EventArgs args)
    {
        fail = true;
    }

    public void OnAdLeavingApplication(object sender, System.EventArgs args)
    {
        Load();
        Game.doTimer = true;
    }

    public void OnAdLoaded(object sender, System.EventArgs args)
    {

    }

    public void OnAdOpening(object sender, System.EventArgs args)
    {
        Game.doTimer = false;
    }

    void Load()
    {
        // Handlers are detached from the old ad before it is destroyed, so it cannot call back
        // into this object.
        if (interstitial != null)
        {
            interstitial.OnAdClosed -= OnAdClosed;
            interstitial.OnAdFailedToLoad -= OnAdFailedToLoad;
            interstitial.OnAdLeavingApplication -= OnAdLeavingApplication;
            interstitial.OnAdLoaded -= OnAdLoaded;
            interstitial.OnAdOpening -= OnAdOpening;
            interstitial.Destroy();
        }
        this.interstitial = new InterstitialAd(adUnitId);

        interstitial.OnAdClosed += OnAdClosed;
        interstitial.OnAdFailedToLoad += OnAdFailedToLoad;
        interstitial.OnAdLeavingApplication += OnAdLeavingApplication;
        interstitial.OnAdLoaded += OnAdLoaded;
        interstitial.OnAdOpening += OnAdOpening;

        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void Show()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            // With no failure recorded, a load is still pending, so it is not restarted.
            if (fail)
            {
                Load();
                fail = false;
            }
        }
    }
}
