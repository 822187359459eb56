using UnityEngine;

/// <summary>
/// Sits on the object tagged "ads_obj", made in the preloading scene and kept across scenes by its
/// infinite_object: shows interstitials until ads are removed (and tells the ads plug-in when they
/// are), and sells the remove-ads and coin pack purchases.
/// </summary>
public class ads_manager : MonoBehaviour {

    // Coins in each pack, buy_cash_pack_1 to buy_cash_pack_6 in order.
    public int[] pack_coins = { 500, 1200, 2500, 6000, 15000, 40000 };
    // The panel that started the last pack purchase.
    public GameObject callback_gameobject;

    bool ads_removed ()
    {
        return PlayerPrefs.GetInt("RemoveAds") == 1;
    }

    public void start_ad ()
    {
        if (!ads_removed())
        {
            Advertisements.Instance.ShowInterstitial();
        }
    }

    public void start_ad_wdout_fb ()
    {
        if (!ads_removed())
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Admob);
        }
    }

    public void start_ad_dev ()
    {
        if (!ads_removed())
        {
            Advertisements.Instance.ShowInterstitial();
        }
    }

    public void buy_remove_ads ()
    {
        Billing.Purchase("remove_ads", remove_ads_done);
    }

    void remove_ads_done (bool paid)
    {
        if (!paid)
        {
            return;
        }
        PlayerPrefs.SetInt("RemoveAds", 1);
        Advertisements.Instance.RemoveAds(true);
        foreach (can_enable c in FindObjectsOfType(typeof(can_enable)) as can_enable[])
        {
            c.disable_obj();
        }
    }

    public void get_callback_gameobject (GameObject panel)
    {
        callback_gameobject = panel;
    }

    public void get_values_of_coins ()
    {
        foreach (nec_selection n in FindObjectsOfType(typeof(nec_selection)) as nec_selection[])
        {
            n.coins_count = (int[])pack_coins.Clone();
        }
    }

    public void buy_cash_pack_1 () { buy_cash_pack(0); }
    public void buy_cash_pack_2 () { buy_cash_pack(1); }
    public void buy_cash_pack_3 () { buy_cash_pack(2); }
    public void buy_cash_pack_4 () { buy_cash_pack(3); }
    public void buy_cash_pack_5 () { buy_cash_pack(4); }
    public void buy_cash_pack_6 () { buy_cash_pack(5); }

    void buy_cash_pack (int pack)
    {
        Billing.Purchase("cash_pack_" + (pack + 1), paid =>
        {
            if (!paid)
            {
                return;
            }
            PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") + pack_coins[pack]);
            foreach (show_values s in FindObjectsOfType(typeof(show_values)) as show_values[])
            {
                s.show();
            }
        });
    }
}
