/*
 * On Android, downloads a more-games link and stores the response text in links.more_games_link1,
 * which the banner scripts open. Start maps the account enum chosen in the Inspector to a URL
 * prefix. fetch_new_url then picks one of three pages at random and starts the named
 * WaitForRequest coroutine. A failed download sets can_fetch_url, and after that each scene load
 * fetches again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class remote_more_games : MonoBehaviour
{

    public account_is account_name_is;
    private string account_string = "";
    /// <summary>
    /// fetch_new_url replaces this value before any request is sent.
    /// </summary>
    private string serverUrl = "http://www.moregames.example/1.html";
    bool once_in_life = true;

    bool can_fetch_url = false;
    /// <summary>
    /// Unity stores enum fields by their numeric value, so reordering these members changes the
    /// account chosen in existing scenes.
    /// </summary>
    public enum account_is
    {
        Best_shooting_games,
        fighting_games,
        thumbs_up,
        _2k18,
        velvivel,
        fbfg,
        sniper_3d_games,
        ffsg,
        sfg,
        fwg,
        _3fg,
        fpg,
        fgz,
        tgs,
        ggs
    }


    // Use this for initialization
    void Start()
    {
        // Each if tests a distinct member and every member has a branch, so exactly one prefix is
        // assigned.
        if (account_name_is == account_is.Best_shooting_games)
        {
            account_string = "https://www.moregames.example/bsg/bsg_";
        }

        if (account_name_is == account_is.fighting_games)
        {
            account_string = "https://www.moregames.example/fg/fg_";
        }

        if (account_name_is == account_is.thumbs_up)
        {
            account_string = "https://www.moregames.example/tu/tu_";
        }
        if (account_name_is == account_is._2k18)
        {
            account_string = "https://www.moregames.example/2k18/2k18_";
        }
        if (account_name_is == account_is.velvivel)
        {
            account_string = "https://www.moregames.example/dhg/dhg_";
        }

        if (account_name_is == account_is.fbfg)
        {
            account_string = "https://www.moregames.example/fbfg/fbfg_";
        }
        if (account_name_is == account_is.sniper_3d_games)
        {
            account_string = "https://www.moregames.example/s3dg/s3dg_";
        }
        if (account_name_is == account_is.sfg)
        {
            account_string = "https://moregames.example/sfg/sfg_";
        }
        if (account_name_is == account_is.ffsg)
        {
            account_string = "https://moregames.example/ffsg/ffsg_";
        }
        if (account_name_is == account_is.fwg)
        {
            account_string = "https://moregames.example/fwg/fwg_";
        }

        if (account_name_is == account_is._3fg)
        {
            account_string = "https://moregames.example/3fg/3fg_";
        }
        if (account_name_is == account_is.fpg)
        {
            account_string = "https://moregames.example/fpg/fpg_";
        }
        if (account_name_is == account_is.fgz)
        {
            account_string = "https://moregames.example/fgz/fgz_";
        }
        if (account_name_is == account_is.tgs)
        {
            account_string = "https://moregames.example/tgs/tgs_";
        }
        if (account_name_is == account_is.ggs)
        {
            account_string = "https://moregames.example/ggs/ggs_";
        }

        fetch_new_url();
    }

    void OnLevelWasLoaded(int level)
    {
        // can_fetch_url is only ever set to true, so once a download fails every later scene load
        // fetches again.
        if (can_fetch_url)
            fetch_new_url();
    }

    void Update()
    {
    }

    void MoreApps()
    {
        // Start download of Script
        WWW www = new WWW(serverUrl);
        // wait until downloaded
        StartCoroutine("WaitForRequest", www);
    }

    IEnumerator WaitForRequest(WWW www)
    {
        // wait until download is done
        yield return www;

        // assign downloaded script to static variables
        if (www.error == null)
        {
            links.more_games_link1 = www.text;


        }
        else
        {
            can_fetch_url = true;
        }
    }



    void fetch_new_url()
    {
        // On other platforms nothing is fetched, and the link keeps its existing value.
        if (Application.platform == RuntimePlatform.Android)
        {
            // The int overload excludes 4, so r is 1, 2 or 3. For example, r = 2 gives the prefix
            // followed by 2.html.
            int r = Random.Range(1, 4);
            serverUrl = account_string + r.ToString() + ".html";

            // The first call has no earlier request to cancel. Later calls stop any pending
            // request, so only the newest response writes the link.
            if (once_in_life)
            {
                once_in_life = false;
            }
            else
            {
                StopCoroutine("WaitForRequest");
            }
            MoreApps();
        }


    }

    void OnDestroy()
    {
        StopCoroutine("WaitForRequest");
    }
}
