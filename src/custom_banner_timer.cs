/*
 * Cycles through banners in order, five real-time seconds each, after the Advertisements show
 * event, and stops and hides them on the hide event. counter keeps the next index across show and
 * hide cycles. Start hides everything when the RemoveAds preference is 1, but the event
 * subscriptions remain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class custom_banner_timer : MonoBehaviour
{

    public GameObject[] banners;
    int counter = 0;


    void OnEnable()
    {
        Advertisements.On_Show_Custom_Banner += new Advertisements.Show_Custom_Banner(on_btn_banner);
        Advertisements.On_Hide_Custom_Banner += new Advertisements.Hide_Custom_Banner(close_btn_banner);

    }


    private void Start()
    {
        tag = "custom_banner_timer";

        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            disable_all();
        }
    }
    private void OnDestroy()
    {
        Advertisements.On_Show_Custom_Banner -= new Advertisements.Show_Custom_Banner(on_btn_banner);
        Advertisements.On_Hide_Custom_Banner -= new Advertisements.Hide_Custom_Banner(close_btn_banner);
    }


    /// <summary>
    /// WaitForSecondsRealtime ignores Time.timeScale, so rotation continues while the game is
    /// paused. With three banners: show activates 0, the first tick shows 0 again and sets counter
    /// to 1, then 1, 2, and the wrap back to 0.
    /// </summary>
    IEnumerator rotate_banners()
    {
        yield return new WaitForSecondsRealtime(5f);
        if (counter >= banners.Length)
        {
            counter = 0;
        }

        disable_all();
        banners[counter].SetActive(true);
        counter++;

        StartCoroutine(rotate_banners());
    }

    public void disable_all()
    {
        foreach (GameObject banner in banners)
        {
            banner.SetActive(false);
        }
    }

    /// <summary>
    /// Unsubscribing here means a disabled object ignores show and hide events until OnEnable
    /// subscribes again. Removing a delegate that is no longer in the list has no effect, so the
    /// repeat in OnDestroy does nothing extra.
    /// </summary>
    void OnDisable()
    {
        Advertisements.On_Show_Custom_Banner -= new Advertisements.Show_Custom_Banner(on_btn_banner);
        Advertisements.On_Hide_Custom_Banner -= new Advertisements.Hide_Custom_Banner(close_btn_banner);
        StopAllCoroutines();
    }

    void OnApplicationQuit()
    {
        StopAllCoroutines();
    }

    public void on_btn_banner()
    {
        if (counter >= banners.Length)
        {
            counter = 0;
        }
        banners[counter].SetActive(true);
        StartCoroutine(rotate_banners());
    }

    /// <summary>
    /// Coroutines stop first so that a pending rotation step cannot turn a banner back on after all
    /// are hidden.
    /// </summary>
    public void close_btn_banner()
    {
        StopAllCoroutines();
        disable_all();
    }

    public void more_game_pressed_1()
    {
        Application.OpenURL(links.more_games_link1);
    }

    public void open_link(string pkg_id)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
    }

}
