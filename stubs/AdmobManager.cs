// Stand-in for the ad service's manager (no network): banners and interstitials are printed.
using System;
using GoogleMobileAds.Api;

public class AdmobManager {
    public static AdmobManager instance = new AdmobManager();
    /// <summary>The banner shown, null when none.</summary>
    public string banner;
    bool interstitial;

    public void RequestBanner(AdSize size, AdPosition position) {
        banner = size + " " + position;
        Console.WriteLine("banner: " + banner);
    }

    public void DestroyBannerAd() {
        banner = null;
        Console.WriteLine("banner: removed");
    }

    public void RequestInterstitial(bool unused) { interstitial = true; }

    public bool IsinterstitialReady() { return interstitial; }

    public void ShowInterstitial() {
        interstitial = false;
        Console.WriteLine("interstitial: shown");
    }
}
