/*
 * Sets up a level and holds it paused until the player starts it. Unless play_it_is is set, Awake
 * normalises GameManager.level_no, spawns a level layout, boats and enemy prefabs, and asks for an
 * interstitial ad. OnEnable freezes time and puts the in-game GUI into a waiting mode. Start hides
 * start_objs and shows the level number and a banner. start_the_game does its setup once: it
 * unfreezes time, allows firing, shows the start objects, hides the panel and disables this
 * script. The ad helpers wrap GleyMobileAds; the date-checked one shows an ad only when a stored
 * country check and a release flag allow it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GleyMobileAds;
using System;

public class game_starter : MonoBehaviour {

    /// <summary>
    /// Makes the time freeze in OnEnable happen only on the first enable.
    /// </summary>
    bool is_game_started = false;
    int level_no;
    InGameGUI gui_script;
    GameObject ads_obj;
    /// <summary>
    /// Set by start_the_game so its setup runs once; Start also reads it before showing ads.
    /// </summary>
    bool once_called = false;

    //loading level assets
    public static bool play_VoiceOvers;
    public bool play_it_is;
    public GameObject boat_prefab;
    public GameObject[] prefabs_enemy_objs;
    public GameObject[] env_array;
    public Transform[] env_array_pos;
    public Text level_show_text;
    public GameObject start_panel;
    public GameObject[] start_objs;
    public GameObject tutorials;

    private void Awake() 
    {
        if (play_it_is) 
        {
            // In this mode Awake skips all spawning and the interstitial request.
            Camera.main.GetComponent<GameManager>();
            return;
        }
        else
        {
            if(GameObject.FindGameObjectWithTag("ads_obj") != null)
            {
                ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
            }
            level_no = GameManager.level_no;
            // Level 0 is treated as level 1.
            if (level_no == 0) 
            {
                level_no = 1;
                GameManager.level_no = level_no;
            }

            // Levels past the end of env_array fall back to 1; with 6 entries, level 6 plays as
            // level 1.
            if (level_no >= env_array.Length) {
                Debug.Log("level number is greater than what we have made");
                level_no = 1;
                GameManager.level_no = level_no;
            }

            GameManager.level_no = level_no;
            // The null check uses env_array[level_no], but the layout spawned is picked at random
            // from index 1 upward and placed at env_array_pos[level_no].
            if (env_array[level_no] != null) 
            {
                //initializing the level prefab to instantiate from the provided array
                array_start_pos start_array_script = Instantiate(env_array[UnityEngine.Random.Range(1, env_array.Length)],
                            env_array_pos[level_no].position, env_array_pos[level_no].rotation).GetComponent<array_start_pos>();
                // Needs an object tagged boat_positions; the spawn and destination arrays are read
                // with the same index.
                BoatPositions b_pos = GameObject.FindGameObjectWithTag("boat_positions").GetComponent<BoatPositions>();
                int enemy_no = 0;
                int pos_no = 0;
                // Integer Random.Range leaves out its upper bound, so this gives 2 or 3, and the
                // <= loop below runs 3 or 4 times.
                int no_of_enemies = UnityEngine.Random.Range(2, 4);
                for (enemy_no = 0; enemy_no <= no_of_enemies; enemy_no++) 
                {

                    // Passes beyond the prefab array only log; with 3 prefabs and no_of_enemies 3,
                    // the fourth pass spawns nothing.
                    if (enemy_no >= 0 && enemy_no < prefabs_enemy_objs.Length)
                    {
                        int rand_num = UnityEngine.Random.Range(0, b_pos.boat_spwan_positions.Length);
                        // Each enemy gets its own boat, placed at a random spawn point and sent to
                        // the destination at the same index.
                        GameObject boat_obj = Instantiate(boat_prefab, b_pos.boat_spwan_positions[rand_num].transform.position, Quaternion.identity);
                        GameObject enemy_obj = Instantiate(prefabs_enemy_objs[enemy_no], start_array_script.array_enemy_pos[pos_no].position, Quaternion.identity);
                        boat_obj.SendMessage("SetDestination",b_pos.boat_dest_positions[rand_num]);
                        if (enemy_no == 0) 
                        {
                             // Only the first enemy receives my_spawn_id.
                             enemy_obj.SendMessage("my_spawn_id",enemy_no);
                        }

                        pos_no++;

                        // Wraps to 0 when enemy positions run out.
                        if (pos_no >= start_array_script.array_enemy_pos.Length) 
                        {
                            // Enemies cycle through the layout's positions; with 2 positions they
                            // go to 0, 1, 0, 1.
                            pos_no = 0;
                        }
                    }
                    else 
                    {
                        Debug.Log("see your input regarding generation of the enemies");
                    }

                }
            }

        }
        // Not reached in play_it_is mode, because Awake returns early there.
        show_ad_with_date_checker("unity");
    }

    private void OnEnable() {
        // Needs an object tagged ingamegui; Start sets Mode to -1 again.
        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        gui_script.Mode = -1;


        if (is_game_started == false) {
            is_game_started = true;
            // A timeScale of 0 freezes scaled time until start_the_game sets it back to 1.
            Time.timeScale = 0;
        }
     }



    private void Start() {

        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        // Uses the same country and ignore_country test as show_ad_with_date_checker.
        if (PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country == true)
        {
            if (once_called == false && read_date_starter.dev_release == true)
            {
                gui_script.show_ads_without_fb();
            }
        }
        gui_script.Mode = -1;

        //just to start it previously to avoid any button clicking , like placed above is also cumpolsary
        foreach (GameObject start_obj in start_objs) 
        {
            // These objects stay hidden until start_the_game turns them on; null entries are
            // skipped.
            if (start_obj != null ) {
                start_obj.SetActive(false);

            }
        }

        // Shows the normalised level number; in play_it_is mode it stays 0, because Awake returns
        // before setting it.
        level_show_text.text = level_no.ToString();
        Show_Banner();
    }

    // Update is called once per frame
    void Update () {

    }

    public void start_the_game() 
    {
        // These two lines run before the guard, so every call does them, even after the first.
        tutorials.SetActive(true);
        play_VoiceOvers = true;
        if (once_called)
        {
            return;
        }
        once_called = true;
        Hide_Banner();
        // Brings back normal time after the freeze set in OnEnable.
        Time.timeScale = 1;
        gui_script.Mode = 0;
        if (GameObject.FindGameObjectWithTag("tut_manager"))
        {
            GameObject.FindGameObjectWithTag("tut_manager").SendMessage("custom_start");
        }

        // Disabling this script at the end does not stop the coroutine, because coroutines keep
        // running while their component is disabled.
        StartCoroutine(gui_script.permit_to_fire());

        if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
            // Random.Range(0,2) gives 0 or 1, so the line plays about half the time, and on level
            // 1 it always plays.
            if (UnityEngine.Random.Range(0,2) == 0 || level_no == 1) {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_kill_them_all");
            }
        }

        foreach (GameObject start_obj in start_objs) 
        {
            if (start_obj != null ) {
                start_obj.SetActive(true);

            }
        }
        start_panel.SetActive(false);
        // Stops this script's Update. Because is_game_started stays true, enabling the script
        // again would not freeze time.
        this.enabled = false;
        Camera.main.SendMessage("play_click_sound");

    }

    public void show_ads ()
    {
        if (ads_obj != null) 
        {

        }
    }

    public void Show_Banner()
    {
        // Shows a bottom banner that stays until start_the_game calls Hide_Banner.
        Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM,GleyMobileAds.BannerType.SmartBanner);
    }

    public void Hide_Banner()
    {
        Advertisements.Instance.HideBanner();
    }

    float native_width = 1280;
	float native_height = 800;
    /// <summary>
    /// Maps an advertiser name to the GleyMobileAds enum; null or unknown names fall back to the
    /// parameterless ShowInterstitial.
    /// </summary>
    public void show_ad_without_date_checker(string ad_is = null)
    {
        if (ad_is == "unity")
        {
            Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Unity);
        }
        else if (ad_is == "chartboost")
        {

            Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Chartboost);
        }
        else if (ad_is == "admob")
        {

            Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Admob);
        }
        else if (ad_is == "facebook")
        {

            Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Facebook);
        }
        else if (ad_is == "heyzap")
        {

            Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Heyzap);
        }
        else if (ad_is == "applovin")
        {
            Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.AppLovin);
        }
        else
        {
            Advertisements.Instance.ShowInterstitial();
        }
    }

    /// <summary>
    /// Uses the same mapping, but only when the stored which_country value differs from the
    /// excluded one or ignore_country is set, and dev_release is also true.
    /// </summary>
    public void show_ad_with_date_checker(string ad_is = null) 
    {
        if (PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country == true) 
        {
            if(read_date_starter.dev_release == true)
            {
                if (ad_is == "unity")
                {
                    Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Unity);
                }
                else if (ad_is == "chartboost")
                {

                    Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Chartboost);
                }
                else if (ad_is == "admob")
                {

                    Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Admob);
                }
                else if (ad_is == "facebook")
                {

                    Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Facebook);
                }
                else if (ad_is == "heyzap")
                {

                    Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Heyzap);
                }
                else if (ad_is == "applovin")
                {
                    Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.AppLovin);
                }
                else
                {
                    Advertisements.Instance.ShowInterstitial();
                }
            }
        };
    }
}
