/*
 * Keeps one interstitial ad object alive across scene loads. It loads an ad at start and loads a
 * fresh one each time a loaded ad is shown. Other scripts reach it through the static GM
 * reference.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdScript : MonoBehaviour
{
    private InterstitialAd interstitial;
    public static AdScript GM;
    private void Awake()
    {
        // The first instance becomes GM and survives scene loads; any later copy destroys its own
        // object.
        if (GM == null)
        {
            DontDestroyOnLoad(gameObject);
            GM = this;
        }
        else if (GM != this)
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        RequestInterstitialAds();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void showInterstitialAd()
    {
        // Nothing is shown while the ad is still loading; after a show, a new ad object is
        // requested for the next call.
        if(interstitial.IsLoaded())
        {
            interstitial.Show();
            Debug.Log("SHOW AD XXX");
            RequestInterstitialAds();
        }
    }
    private void RequestInterstitialAds()
    {
        string adUnitIdAndroid = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";

        string adUnitId = adUnitIdAndroid;
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();

        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.LoadAd(request);
        Debug.Log("AD LOADED XXX");
    }
    private void Interstitial_OnAdClosed(object sender,EventArgs e)
    {
    }
}
