/*
 * Keeps at most one randomly picked banner active, with handlers to hide them all, pick a new one,
 * or open store and more-games links. OnEnable tags the object, picks a banner, finds the ads_obj
 * object and then hides every banner, so nothing shows until on_btn_banner runs.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class custom_banner : MonoBehaviour
{
    public GameObject[] banners;
    GameObject ads_Object;
    
    void OnEnable()
    {
        gameObject.tag = "custom_banner";
        screen_change();

        ads_Object = GameObject.FindGameObjectWithTag("ads_obj");
        close_btn_banner();
    }
    
    
    public void close_btn_banner()
    {
        foreach (GameObject banner in banners)
        {
            banner.SetActive(false);
        }
    }

    public void on_btn_banner()
    {
        screen_change();

    }

    public void screen_change()
    {
        foreach (GameObject banner in banners)
        {
            banner.SetActive(false);
        }
        // The int overload excludes the upper bound, so r always indexes a real banner when the
        // array is non-empty.
        int r = Random.Range(0, banners.Length);
        banners[r].SetActive(true);

    }

    void OnDisable()
    {
        StopAllCoroutines();
    }


    void OnApplicationQuit()
    {
        StopAllCoroutines();
    }

    public void more_game_pressed_1()
    {
        // more_games_link1 holds the text that remote_more_games downloads, so it stays at its
        // prior value until a download succeeds.
        Application.OpenURL(links.more_games_link1);
    }

    public void open_link(string pkg_id)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
    }
}
