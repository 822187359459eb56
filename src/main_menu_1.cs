/*
 * Runs the main menu scene. On start it seeds default PlayerPrefs, reads the music and sound mute
 * flags, picks whether the language panel, main menu or level selection shows first, refreshes
 * every show_values in the scene and shows a bottom banner ad. Button handlers swap which panel is
 * active and send "Click" to the main camera. While the menu tutorial runs, several handlers also
 * forward a message to the object tagged tut_manager_for_main_menu. Choosing a level stores it in
 * GameManager.level_no and starts loading scene "1" through the loading panel, and opening the
 * store or the nec panel first records which panel was showing.
 */
using UnityEngine;
using GleyMobileAds;

public class main_menu_1 : MonoBehaviour
{
    /// <summary>
    /// Static so other scenes can read it; Start resets it to 0 and mission_btn_pressed sets it.
    /// </summary>
    public static int mission_no;
    /// <summary>
    /// True means muted: a stored "yes" under Music sets it, matching what music_clicked writes.
    /// </summary>
    private bool isMusicMute;
    private bool isSoundMute;
    public GameObject mission_selection_panel, loading_panel, store_panel,
       store_panel_play,
           level_selection_panel, setting_menu_panel, main_menu_panel
    , languages_panel, want_to_rate, stor_panel, Weapon_Selection, Weapon_Upgarde, rate_us_panel,
    nec_panel,tutorials;
    int level_no;
    bool first_time = false;
    /// <summary>
    /// Set after the rate question is shown once, so later exit_rate calls skip the question.
    /// </summary>
    bool once = false;
    GameObject ads_obj;
    int levels_unlocked = 1;
    // Use this for initialization
    public GameObject[] anim;
    void Start()
    {
        // Turns off 2D gravity while the menu is active.
        Physics2D.gravity = new Vector2(0f, 0f);
        // Seeds defaults first, so the reads below and other menu scripts find the keys.
        set_player_prefs();
        tutorials.SetActive(true);
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (PlayerPrefs.GetString("Music") == "yes")
        {
            isMusicMute = true;

        }
        else
        {
            isMusicMute = false;
        }
        if (PlayerPrefs.GetString("Sound") == "yes")
        {
            isSoundMute = true;

        }
        else
        {
            isSoundMute = false;
        }
        if (!PlayerPrefs.HasKey("levels_unlocked"))
        {
            PlayerPrefs.SetInt("levels_unlocked", 1);
        }
        levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
        // One-shot flag: it is cleared here, so only this Start opens directly on level selection
        // and the next one shows the normal menu.
        if (GameManager1.make_weapon_selection)
        {

            GameManager1.make_weapon_selection = false;
            main_menu_panel.SetActive(false);
            level_selection_panel.SetActive(true);
        }
        else
        {
            // The language panel is forced only the first time, and not when which_country holds
            // the excluded value unless preloadingscene.ignore_country is set. language_selected
            // is written as 1 at once, so the panel is not forced again even if no language is
            // picked.
            if (PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country)
            {
                if (!PlayerPrefs.HasKey("language_selected"))
                {
                    PlayerPrefs.SetInt("language_selected", 1);
                    languages_panel.SetActive(true);
                    main_menu_panel.SetActive(false);
                }
                else
                {
                    languages_panel.SetActive(false);
                    main_menu_panel.SetActive(true);

                }
            }
            else
            {
                languages_panel.SetActive(false);
                main_menu_panel.SetActive(true);

            }
        }


        // The screen stays on in the menus.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        mission_no = 0;

        show_values[] value_texts;
        // Finds the active show_values components and calls show on each one so their texts
        // refresh on entering the menu.
        value_texts = FindObjectsOfType(typeof(show_values)) as show_values[];
        for (int i = 0; i < value_texts.Length; i++)
        {
            value_texts[i].show();
        }
        Show_Banner();
    }

    public void language_selection_panel(int lang_id)
    {
        // Overwrites the placeholder 1 written in Start with the chosen id before the language
        // manager is told to refresh.
        PlayerPrefs.SetInt("language_selected", lang_id);
        Language_Changer_Manager.Instance.language_has_been_changed();
        languages_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    public void language_change()
    {
        languages_panel.SetActive(true);
        main_menu_panel.SetActive(false);
        Camera.main.SendMessage("Click");
    }
    public void play_btn_presssed()
    {
        // The tutorial is told about the press first, then the panels are swapped.
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("play_btn_pressed");
        }
        main_menu_panel.SetActive(false);
        level_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");
        if (anim.Length != 0)
        {
            foreach (GameObject a in anim)
            {
                a.SetActive(false);
            }
        }

    }
    public void setting_btn_pressed()
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Btn_Menu");
        }
        main_menu_panel.SetActive(false);
        setting_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
        // show_ads_dev has an empty body here.
        if (read_date.dev_release)
        {
            show_ads_dev();
        }
        if (anim.Length != 0)
        {
            foreach (GameObject a in anim)
            {
                a.SetActive(false);
            }
        }
    }
    public void exit()
    {
        // rate_us_pressed defaults to 0 in set_player_prefs, so exit shows the rate panel instead
        // of quitting until that key is changed. After that, both dev_release branches quit.
        if (PlayerPrefs.GetInt("rate_us_pressed") == 0)
        {
            rate_us_panel.SetActive(true);
        }
        else
        {
            if (read_date.dev_release)
            {


                Application.Quit();


            }
            else
            {
                Application.Quit();
            }

        }
        Camera.main.SendMessage("Click");
    }
    public void exit_rate()
    {
        // The first call may ask the question; after once is set, only the stored answer decides.
        if (!once)
        {

            // A stored -1 asks the question, 1 goes to the rate popup, and any other value quits,
            // including the 0 that GetInt returns for a missing key.
            if (PlayerPrefs.GetInt("yes_no_rate_us") == -1)
            {
                want_to_rate.SetActive(true);
                once = true;
            }
            else
            {
                if (PlayerPrefs.GetInt("yes_no_rate_us") == 1)
                {
                    show_pop_up();
                }
                else
                {

                    Application.Quit();
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("yes_no_rate_us") == 1)
            {
                show_pop_up();
            }
            else
            {

                Application.Quit();
            }
        }
    }
    /// <summary>
    /// 1 saves yes and opens the rate popup, 0 saves no and quits; any other value does nothing.
    /// </summary>
    public void yes_or_no(int answer)
    {
        if (answer == 1)
        {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
            show_pop_up();

        }
        else if (answer == 0)
        {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 0);
            Application.Quit();
        }
    }

    public void show_pop_up()
    {

        rate_us_panel.SetActive(true);
    }
    public void rate_us_btn_pressed()
    {
        Application.OpenURL(links.rate_us_link);
        Camera.main.SendMessage("Click");
    }
    public void more_game_pressed()
    {
        Application.OpenURL(links.more_games_link);
        Camera.main.SendMessage("Click");
    }
    
    public void weapon_seleciton_pressed()
    {

        Weapon_Selection.SetActive(true);

    }
    public void mission_btn_pressed(int mission_no1)
    {
        mission_no = mission_no1;
        mission_selection_panel.SetActive(false);
        level_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }
    public void back_of_mission_pressed()
    {
        main_menu_panel.SetActive(true);
        mission_selection_panel.SetActive(false);
        Camera.main.SendMessage("Click");
    }
    public void level_btn_pressed(int level_no_pressed)
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("level_btn_pressed");
        }
        // Stored both locally and in GameManager.level_no, the static the gameplay scene reads.
        level_no = level_no_pressed;
        GameManager.level_no = level_no;

        level_selection_panel.SetActive(false);
        // The panel is activated before the message because coroutines cannot start on an inactive
        // object; activation also runs loading_text.OnEnable, which resets its loaded flag.
        loading_panel.SetActive(true);
        // Any component on loading_panel with start_loading receives "1" as the scene name, such
        // as loading_text.
        loading_panel.SendMessage("start_loading", "1");
    }
    public void back_of_level_selection_pressed()
    {
        level_selection_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    /// <summary>
    /// Toggles music mute, saves it as "yes"/"no" and mirrors it into GameManager1.isMusicMute. The
    /// PlayerPrefs write comes before sprite_swap because the button reads the saved key to choose
    /// its sprite.
    /// </summary>
    public void music_clicked(GameObject button_clicked)
    {
        if (!isMusicMute)
        {

            Camera.main.SendMessage("Click");
            isMusicMute = true;
            PlayerPrefs.SetString("Music", "yes");
            GameManager1.isMusicMute = true;

        }
        else
        {

            Camera.main.SendMessage("Click");
            isMusicMute = false;
            PlayerPrefs.SetString("Music", "no");
            GameManager1.isMusicMute = false;


        }
        button_clicked.SendMessage("sprite_swap");
    }
    /// <summary>
    /// Same toggle for sound, saved under Sound and mirrored into GameManager1.isSoundMute; unlike
    /// music it plays no click.
    /// </summary>
    public void sound_clicked(GameObject sound_btnClicked)
    {
        if (!isSoundMute)
        {

            isSoundMute = true;
            PlayerPrefs.SetString("Sound", "yes");
            GameManager1.isSoundMute = true;

        }
        else
        {

            isSoundMute = false;
            PlayerPrefs.SetString("Sound", "no");
            GameManager1.isSoundMute = false;


        }
        sound_btnClicked.SendMessage("sprite_swap2");
    }
    public void back_of_setting_pressed()
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("back_btn_of_setting");
        }
        setting_menu_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }


    public void show_ads()
    {
    }

    public void show_ads_dev()
    {
    }
    public void open_more_games1()
    {
        Application.OpenURL(links.more_games_link1);

    }
    public void privacy_btn()
    {
        Camera.main.SendMessage("Click");
        Application.OpenURL(links.privacy_link);

    }

    /// <summary>
    /// The store panel is activated first, because FindGameObjectWithTag only finds active objects
    /// and the "store" object must be found. Then each panel that is still active is passed to it
    /// through prev_panel_rec.
    /// </summary>
    public void open_store_panel()
    {
        Camera.main.SendMessage("Click");
        store_panel.SetActive(true);
        if (main_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", main_menu_panel);
        }
        if (setting_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", setting_menu_panel);

        }
        if (Weapon_Selection.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", Weapon_Selection);

        }
        if (level_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", level_selection_panel);

        }
    }
    /// <summary>
    /// Same as open_store_panel but opens store_panel_play; the recorder is still found by the
    /// "store" tag.
    /// </summary>
    public void open_store_panel_play()
    {
        Camera.main.SendMessage("Click");
        store_panel_play.SetActive(true);
        if (main_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", main_menu_panel);
        }
        if (setting_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", setting_menu_panel);

        }
        if (Weapon_Selection.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", Weapon_Selection);

        }
        if (level_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", level_selection_panel);

        }
    }
    

    public void remove_ads()
    {
        Camera.main.SendMessage("Click");
        // ads_obj may have been absent at Start, so the lookup is retried on each press.
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }


    /// <summary>
    /// Opens the nec panel after notifying the tutorial. It then sends each active panel, store
    /// panels included, to the object tagged "nec" through set_prev_panel, which
    /// nec_panel.ok_pressed later needs.
    /// </summary>
    public void open_nec_panel()
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("nec_panel_open_pressed");
        }
        Camera.main.SendMessage("Click");
        nec_panel.SetActive(true);

        if (main_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", main_menu_panel);
        }
        if (setting_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", setting_menu_panel);

        }
        if (Weapon_Selection.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", Weapon_Selection);

        }
        if (Weapon_Upgarde.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", Weapon_Upgarde);

        }
        if (level_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", level_selection_panel);

        }
        if (store_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", store_panel);

        }
        if (store_panel_play.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", store_panel_play);

        }
    }


    public void fb()
    {
    }

    public void share_game()
    {
        (FindObjectOfType(typeof(Share)) as Share).share_game();
    }

    /// <summary>
    /// Writes each default only when its key is missing, so saved progress is never overwritten. A
    /// missing total_coins is also treated as a first run: game_data.Instance.get_ist_weapon_no
    /// runs before 10 coins are granted. Other defaults are 1 air strike, 1 medic pack,
    /// armour_selected -1, armour_equipped 0 and rate_us_pressed 0.
    /// </summary>
    public void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey("total_coins"))
        {
            game_data.Instance.get_ist_weapon_no();
            PlayerPrefs.SetInt("total_coins", 10);
        }
        if (!PlayerPrefs.HasKey("air_strike_count"))
        {
            PlayerPrefs.SetInt("air_strike_count", 1);
        }
        if (!PlayerPrefs.HasKey("medic_pack_count"))
        {
            PlayerPrefs.SetInt("medic_pack_count", 1);
        }
        if (!PlayerPrefs.HasKey("armour_selected"))
        {
            PlayerPrefs.SetInt("armour_selected", -1);
        }
        if (!PlayerPrefs.HasKey("armour_equipped"))
        {
            PlayerPrefs.SetInt("armour_equipped", 0);
        }
        if (!PlayerPrefs.HasKey("rate_us_pressed"))
        {
            PlayerPrefs.SetInt("rate_us_pressed", 0);
        }
    }
    /// <summary>
    /// The string picks the advertiser, e.g. "admob" shows an AdMob interstitial. null, the
    /// default, or any other text calls ShowInterstitial with no advertiser.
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
        }else if(ad_is=="facebook")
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

    public void Show_Banner()
    {
        Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
    }

    public void Hide_Banner()
    {

        Advertisements.Instance.HideBanner();
    }
}
