/*
 * Handlers for a rate-us prompt. The static is_rate_us flag is true while the panel is shown. The
 * buttons open links.rate_us_link and record "rate_us_pressed" in PlayerPrefs, close the panel, or
 * quit the app. The main-menu close button first asks the object tagged ads_obj to run
 * start_ad_dev when read_date.dev_release is true.
 */
using UnityEngine;

public class rate_us_panel : MonoBehaviour {

    GameObject ads_obj;
    public static bool is_rate_us;
    private void OnEnable()
    {
        is_rate_us = true;
        // The lookup is cached here and repeated in show_ads_dev, so an ads object created after
        // the panel opened is still found.
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
            
        }


    }

    public void rate_us_pressed()
    {
        Application.OpenURL(links.rate_us_link);
        is_rate_us = false;
        PlayerPrefs.SetInt("rate_us_pressed",1);
    }
    public void rate_us_ingame_pressed()
    {
        Application.OpenURL(links.rate_us_link);
        is_rate_us = false;
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        this.gameObject.SetActive(false);
    }
    public void close_ingame_pressed()
    {
        is_rate_us = false;
        this.gameObject.SetActive(false);
    }
    public void close_main_menu_pressed()
    {
        if(read_date.dev_release == true)
        {
            show_ads_dev();
        }
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    public void show_ads_dev()
    {
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");

        }
        // Nothing is sent if no ads object was found now or earlier.
        if (ads_obj != null)
        {
            ads_obj.SendMessage("start_ad_dev");
        }
    }

}
