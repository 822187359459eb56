// Stands in for the mobile ads plug-in (an ad service of the phone, not rebuilt here).
// No network ad exists: each call logs what it would show and raises the matching house-ad
// event, so the game's own house ads (Custom_Interstitial, custom_banner_timer) show instead.
using UnityEngine;

namespace GleyMobileAds
{
    public enum BannerPosition { BOTTOM }

    public enum BannerType { SmartBanner }

    public enum SupportedAdvertisers { Admob, AppLovin, Chartboost, Facebook, Heyzap, Unity }
}

public class Advertisements
{
    public delegate void Show_Custom_Interstitial();
    public delegate void Show_Custom_Banner();
    public delegate void Hide_Custom_Banner();

    public static event Show_Custom_Interstitial On_Show_Custom_Interstitial;
    public static event Show_Custom_Banner On_Show_Custom_Banner;
    public static event Hide_Custom_Banner On_Hide_Custom_Banner;

    const string consent_key = "UserConsent";

    // After RemoveAds(true) no banner or interstitial shows.
    static bool ads_removed;
    static bool banner_shown;

    public static Advertisements Instance { get; } = new Advertisements();

    public void Initialize()
    {
        // This only logs the stored consent and starts no ad network, unlike the plug-in's
        // Initialize, which sets up its advertisers.
        Engine.Write("ads: initialize (consent " + PlayerPrefs.GetInt(consent_key) + ")");
    }

    public bool UserConsentWasSet()
    {
        return PlayerPrefs.HasKey(consent_key);
    }

    public void SetUserConsent(bool accept)
    {
        PlayerPrefs.SetInt(consent_key, accept ? 1 : 0);
        Engine.Write("ads: user consent " + accept);
    }

    public void RemoveAds(bool remove)
    {
        Engine.Write("ads: remove ads " + remove);
        if (remove && banner_shown)
            HideBanner();
        ads_removed = remove;
    }

    public void ShowBanner(GleyMobileAds.BannerPosition position, GleyMobileAds.BannerType type)
    {
        if (ads_removed)
            return;
        banner_shown = true;
        Engine.Write("ads: banner " + type + " at " + position + " -> house banner");
        if (On_Show_Custom_Banner != null)
            On_Show_Custom_Banner();
    }

    public void HideBanner()
    {
        banner_shown = false;
        Engine.Write("ads: hide banner");
        if (On_Hide_Custom_Banner != null)
            On_Hide_Custom_Banner();
    }

    public void ShowInterstitial()
    {
        show_interstitial("default");
    }

    /// <summary>
    /// The advertiser only changes the log line here, while the plug-in shows an interstitial from
    /// that network.
    /// </summary>
    public void ShowInterstitial(GleyMobileAds.SupportedAdvertisers advertiser)
    {
        show_interstitial(advertiser.ToString());
    }

    void show_interstitial(string advertiser)
    {
        if (ads_removed)
            return;
        Engine.Write("ads: interstitial (" + advertiser + ") -> house interstitial");
        if (On_Show_Custom_Interstitial != null)
            On_Show_Custom_Interstitial();
    }
}
