/*
 * Shows one randomly chosen custom interstitial panel from Ads when the Advertisements show event
 * fires, after hiding the rest. It listens for that event only while the component is enabled.
 * Button handlers open a store page or a privacy page, or hide every panel.
 */
using UnityEngine;

public class Custom_Interstitial : MonoBehaviour
{

    public GameObject[] Ads;

    void OnEnable()
    {
        off_all_ads();
        Advertisements.On_Show_Custom_Interstitial += new Advertisements.Show_Custom_Interstitial(Show_Custom_Interstitial);

    }

    void OnDisable()
    {
        Advertisements.On_Show_Custom_Interstitial -= new Advertisements.Show_Custom_Interstitial(Show_Custom_Interstitial);

    }
    

    public void Show_Custom_Interstitial()
    {
        off_all_ads();
        // Random.Range with int arguments excludes the upper bound, so with three panels r is 0, 1
        // or 2.
        int r = Random.Range(0, Ads.Length);
        Ads[r].SetActive(true);
    }

    public void off_all_ads()
    {
        foreach (GameObject Ad in Ads)
        {
            Ad.SetActive(false);
        }
    }

    public void open_game(string pkg_id)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
    }

    public void open_privacy()
    {
        Application.OpenURL("https://vungle.com/privacy/");
    }
    public void close_btn()
    {
        off_all_ads();
    }


}
