/*
 * Runs the in-game HUD and the end-of-level screens. Button handlers switch panels, set
 * Time.timeScale and send messages to the main camera, the loading object and the ads object,
 * while banners and interstitials go through the Advertisements singleton. At the end of a game,
 * game_is_ended runs only once: calculate_scores reads the GameManager counters, saves coins and
 * unlock progress to PlayerPrefs and shows the success or fail panel, and Mode becomes 2 one
 * second later. Item counts arrive through set_items_gui_values, and the air strike and med kit
 * buttons either spend an item through store_item_controller or open the store when the count is
 * zero.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using GleyMobileAds;

public class InGameGUI : MonoBehaviour {
	
	public GameObject[] success_btns;
	
	GameObject ads_obj;
	bool loading;
	
	// ads_counting
	public static int rate_us_iterator = 1;
	/// <summary>
	/// Static count of show_ads calls that reached the ads object. It persists across scene loads.
	/// </summary>
	public static int ads_counter = 0;
	
	/// <summary>
	/// This code sets Mode to 0 in play and on resume, 1 when paused, and 2 one second after the
	/// game ends.
	/// </summary>
	[HideInInspector]public int Mode, rocket_remaining;
	float native_width = 1280;
	float native_height = 800;
	string[] failure_string = new string[]
	{
		"Losing health too soon?\nGet a med kit and last longer!",
		"Out of major firepower?\nVisit the armory to get blasting\n at it again!",
		"Protect yourself from bullets\n with this Kevlar coated armor",
		"Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance"
	};
	
	[HideInInspector]public bool should_show_crosshair;
	[HideInInspector]public bool red_cross_hair;
	/// <summary>
	/// False from Start until the permit_to_fire coroutine finishes its 0.3 s wait.
	/// </summary>
	[HideInInspector]public bool can_fire;
	bool should_show_rate_us;
	
	public GameObject loading_obj;
	
	public GameObject store_panel;
	public GameObject ingame_penel;
	public GameObject pause_panel;
	public GameObject level_success_panel;
	public GameObject level_fail_panel;
	public GameObject rate_us_panel;
	public GameObject scrath_panel;
	public GameObject not_enough_coin_panel;
	
	public Text air_strike_count;
	public Text medi_kit_count;
	public Text health_value_count;
	public Text enemies_killed_count;
	public Text game_end_total_coins;
	public Text game_end_enimies_killed_count;
	public Text game_end_headshots_count; 
	public Image health_img, base_health_image;
	
	public Sprite blue_health;
	
	bool is_game_ended;
	bool game_status;
	int soldier_killed;
	int infantry_units_killed, heli_destroyed, total_coins;
	int player_health;
	int base_health; 
	int level_no;
	int failure_rand;
	int total_air_strikes, total_shields, total_medic_packs;
	
	public GameObject doubled_panel;
	public Text double_coins_text;
	
	store_item_controller store_controller;
	int shield_value;
	
	store1 store_script;
	int last_saved_missile_count;
	int store_random_help_index;
	public GameObject rate_us_check;
	public GameObject out_of_rockets;
	public GameObject adv_obj;
	//multi missile control
	public GameObject rocket_launcher_obj;
	public GameObject rocket_count_left;
	public int total_level_rockets;
	
	/// <summary>
	/// Both health values start full, the screen is kept awake and locked to landscape. The ads
	/// object is optional: when no object has the tag, ads_obj stays null and every ads_obj message
	/// below is skipped.
	/// </summary>
	void Awake()
	{
		Mode = 0;
		player_health = 100;
		base_health = 100;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		if(GameObject.FindGameObjectWithTag("ads_obj") != null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
	}
	
	/// <summary>
	/// Needs a store1 component on this GameObject and an object tagged store_item_controller in
	/// the scene, because the result of the tag lookup is used without a null check.
	/// </summary>
	void Start()
	{
		store_script = gameObject.GetComponent<store1>();
		level_no = GameManager.level_no;
		total_level_rockets = enemy_spawner.max_rockets;
		
		store_controller = GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();
		
		last_saved_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
		can_fire = false;
		red_cross_hair = false;
		// Seeds the key on first run so later reads find 0 rather than a missing key.
		if(!PlayerPrefs.HasKey("video_watched"))
		{
			PlayerPrefs.SetInt("video_watched", 0);
		}
		update_soldier_killed();
		// Zero damage draws both the full value and the full fill on the player health bar at the
		// start.
		int overall_damage = 0;
		health_changes(overall_damage);
	}
	
	public void set_cause_of_failure(String _text)
	{
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Searches for the ads object again, since it may appear after Awake ran and found none.
	/// </summary>
	public void remove_ads()
	{
		Camera.main.SendMessage("Click");
		if(ads_obj == null)
		{
			if(GameObject.FindGameObjectWithTag("ads_obj") != null)
			{
				ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
			}
		}
		if(ads_obj != null)
		{
			ads_obj.SendMessage("buy_remove_ads");
		}
	}

	public void update_soldier_killed()
	{
		enemies_killed_count.text = GameManager.soldier_killed.ToString ();
		game_end_enimies_killed_count.text = enemies_killed_count.text;
	}
	
	/// <summary>
	/// Showing the ads comes before the freeze. Setting timeScale to 0 stops scaled movement and
	/// the coroutine wait in permit_to_fire until resume_pressed sets it back to 1.
	/// </summary>
	public void paused_btn_pressed()
	{
		Show_Banner();
		show_ad_without_date_checker();
        ingame_penel.SetActive(false);
        pause_panel.SetActive(true);
        Time.timeScale = 0;
        Mode = 1;
        Camera.main.SendMessage("play_click_sound");
    }
    
    public void show_ads_without_fb()
    {
		if(ads_obj != null)
		{
			ads_obj.SendMessage("start_ad_wdout_fb");
		}
	}
	
	public void resume_pressed()
	{
		Hide_Banner();
        Time.timeScale = 1;
        Mode = 0;
		if(adv_obj != null)
		{
			adv_obj.SetActive (false);
		}
        ingame_penel.SetActive(true);
        pause_panel.SetActive(false);
        Camera.main.SendMessage("play_click_sound");
    }

    /// <summary>
    /// Time.timeScale is set back to 1 first, because the pause menu may have left it at 0 before
    /// the reload starts.
    /// </summary>
    public void restart_btn_pressed()
    {
		Show_Banner();
        Time.timeScale = 1;
        loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading_loaded");
        Camera.main.SendMessage("play_click_sound");
    }
    
    public void home_btn_pressed()
    {
		Show_Banner();
        Time.timeScale = 1;
        loading_obj.SetActive(true);
        loading_obj.SendMessage("start_loading", "main_menu");
        Camera.main.SendMessage("play_click_sound");
    }
    
    public void rate_us_pressed()
    {
        Application.OpenURL (links.rate_us_link);
        Camera.main.SendMessage("play_click_sound");
    }

    /// <summary>
    /// Raises the shared level number and returns to the main_menu scene with the weapon selection
    /// flag set, instead of loading the next level directly.
    /// </summary>
    public void next_button_pressed() // Level Winning
    {
		Show_Banner();
        Time.timeScale = 1;
        level_no ++;
        GameManager.level_no = level_no;
		GameManager1.make_weapon_selection = true;
        loading_obj.SetActive(true);
        loading_obj.SendMessage("start_loading", "main_menu");
        Camera.main.SendMessage("play_click_sound");
    }
    
    /// <summary>
    /// The fail panel is passed as the previous panel so the store knows where to go back to.
    /// </summary>
    public void buy_button_pressed() // Level Losing
    {
		Show_Banner();
        store_panel.SetActive(true);
		store_panel.SendMessage("set_prev_panel", level_fail_panel);
        level_fail_panel.SetActive(false);
        Camera.main.SendMessage("play_click_sound");
    }
    
    /// <summary>
    /// With no air strikes left, the button opens the store, with the in-game panel as the return
    /// target, instead of firing.
    /// </summary>
    public void air_strike_pressed()
    {
        if (total_air_strikes > 0)
        {
            store_controller.bombard_enemies();
            Camera.main.SendMessage("play_request_air_strike", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
			Show_Banner();
            store_panel.SetActive(true);
			store_panel.SendMessage("set_prev_panel", ingame_penel);
        }
    }
    
    public void medi_kit_pressed()
    {
        if (total_medic_packs > 0)
        {
            store_controller.use_medic_kit();
        }
        else
        {
			Show_Banner();
            store_panel.SetActive(true);
			store_panel.SendMessage("set_prev_panel", ingame_penel);
        }
    }

	/// <summary>
	/// The is_game_ended latch turns later calls into no-ops, so scores are saved only once.
	/// game_status must be set before calculate_scores, which branches on it.
	/// </summary>
	public void game_is_ended(bool status)
	{
		if(!is_game_ended)
		{
			is_game_ended = true;
			game_status = status;
			calculate_scores();
			Invoke("make_game_end_mode", 1f);
			
			if(adv_obj != null)
			{
				adv_obj.SetActive(true);
			}
		}
	}

	public void make_game_end_mode()
	{
		Mode = 2;
	}

	public void open_more_games1()
	{
		Application.OpenURL (links.more_games_link1);
	}

    /// <summary>
    /// Worked example: 4 soldiers, 2 humvees and 1 helicopter with a multiplier of 3 give 120 + 10
    /// + 10 = 140 coins. A multiplier of 5 gives 200 + 10 + 10 = 220.
    /// </summary>
    public void calculate_scores()
    {
		Show_Banner ();
		show_ad_without_date_checker();

        soldier_killed = GameManager.soldier_killed;
        infantry_units_killed = GameManager.humvee_destroyed;
        heli_destroyed = GameManager.heli_destroyed;

        // The int overload of Random.Range excludes its upper bound, so the multiplier is 3, 4 or
        // 5.
        int head_shot_multiplier = Random.Range(3, 6);
        total_coins = ((10 * soldier_killed) * head_shot_multiplier)
                      + (infantry_units_killed * 5)
                      + (heli_destroyed * 10);

		double temp_avg_fps = HUDFPS.frame_rates / HUDFPS.frame_counter;
		PlayerPrefs.SetFloat("level_end_total_fps", (float) temp_avg_fps);
        if (game_status)
        {
            // Coins are added to the saved total both on a win (here) and on a loss (the else
            // branch).
            int temp_total_coins = PlayerPrefs.GetInt("total_coins");
            temp_total_coins += total_coins;
            PlayerPrefs.SetInt("total_coins", temp_total_coins);

            int levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
            // Progress only moves when the level won is at or past the stored unlock count. With 3
            // unlocked, winning level 3 stores 4, and replaying level 2 changes nothing.
            if (level_no >= levels_unlocked)
            {
                // A bonus of 3 air strikes is granted once, when the counter passes from 9 to 10.
                if(levels_unlocked == 9)
                {
					int temp_air_strike_count = PlayerPrefs.GetInt("air_strike_count");
					temp_air_strike_count += 3;
					PlayerPrefs.SetInt("air_strike_count", temp_air_strike_count);
                }
                levels_unlocked ++;
                PlayerPrefs.SetInt("levels_unlocked", levels_unlocked);
            }
			Camera.main.SendMessage ("play_mission_accomplish_sound",SendMessageOptions.DontRequireReceiver);
            ingame_penel.SetActive(false);
            pause_panel.SetActive(false);
            scrath_panel.SetActive(false);
            level_success_panel.SetActive(true);

            game_end_total_coins.text = total_coins.ToString(); ;
            game_end_headshots_count.text = GameManager.headshots.ToString();
			oprn_rate_check ();
        }else{
			int temp_total_coins = PlayerPrefs.GetInt("total_coins");
            temp_total_coins += total_coins;
            PlayerPrefs.SetInt("total_coins", temp_total_coins);
            ingame_penel.SetActive(false);
            pause_panel.SetActive(false);
            scrath_panel.SetActive(false);
            level_fail_panel.SetActive(true);
        }
    }

    /// <summary>
    /// The value is computed as 100 minus the total damage. Damage 30 fills the bar to 0.7. Damage
    /// 85 fills it to 0.15, at or below 0.2, so the sprite changes to blue_health. Negative damage
    /// of -20 gives 120: the fill clamps to 1, shield_value becomes 20 and the health is capped at
    /// 100.
    /// </summary>
    public void health_changes(int overall_damage)
    {        
		player_health = 100 - overall_damage;
		shield_value = 0;
		
		float new_value = Mathf.Clamp01(player_health / 100f);
		
		if(new_value <= 0.2f)
		{
			health_img.sprite = blue_health;
		}
		
		health_img.fillAmount = new_value;
		
			if(player_health > 100)
			{
				shield_value = player_health - 100;
				player_health = 100;
			}
    }
	
	/// <summary>
	/// The same mapping drives the base bar. It writes the same shield_value field as the player
	/// bar, so whichever method runs last sets it.
	/// </summary>
	public void health_changes_base(int overall_damage)
    {        
		base_health = 100 - overall_damage;
		
		float new_value = Mathf.Clamp01(base_health / 100f);
		
		if(new_value <= 0.2f)
		{
			base_health_image.sprite = blue_health;
		}
		
		base_health_image.fillAmount = new_value;
		
			if(base_health > 100)
			{
				shield_value = base_health - 100;
				base_health = 100;
			}
    }

    /// <summary>
    /// Saves the smaller of the stored and remaining rocket counts. With 5 saved, 3 remaining
    /// stores 3, and 7 remaining keeps 5.
    /// </summary>
    public void check_for_rockets()
    {
        int last_saved_rocket = PlayerPrefs.GetInt("saved_missiles", 0);
        if (rocket_remaining > last_saved_rocket)
        {
            PlayerPrefs.SetInt("saved_missiles", last_saved_rocket);
        }else{
            PlayerPrefs.SetInt("saved_missiles", rocket_remaining);
        }
    }
    
    /// <summary>
    /// The shield count is stored, but only the air strike and med kit labels are updated.
    /// </summary>
    public void set_items_gui_values(int air_strike_value, int medic_pack_value, int shield_count_value)
    {
        total_air_strikes = air_strike_value;
        total_medic_packs = medic_pack_value;
        total_shields = shield_count_value;
        air_strike_count.text = total_air_strikes.ToString();
        medi_kit_count.text = total_medic_packs.ToString();
    }

    /// <summary>
    /// Unpauses time, then reloads the scene that is currently loaded.
    /// </summary>
    public void start_play()
    {
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
    }

    public void refresh_values()
    {
        store_controller.calculate_variable_values();
        int current_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
    }
    

	/// <summary>
	/// Must be started with StartCoroutine. WaitForSeconds uses scaled time, so the wait does not
	/// finish while timeScale is 0.
	/// </summary>
	public IEnumerator permit_to_fire()
	{
		yield return new WaitForSeconds(0.3f);
		can_fire = true;
	}

	public void show_ads()
	{
		if(ads_obj != null)
		{
			ads_counter ++;
			ads_obj.SendMessage("start_ad");
		}
	}
	
	/// <summary>
	/// A stored -1 shows the yes/no prompt, and 1 goes on to the rate panel check. Any other value,
	/// including 0 from a missing key, does nothing.
	/// </summary>
	public void oprn_rate_check()
	{
		if(PlayerPrefs.GetInt("yes_no_rate_us") == -1)
		{
			rate_us_check.SetActive(true);
		}else if(PlayerPrefs.GetInt("yes_no_rate_us") == 1)
		{
			check_is_heyzap_avail ();
		}
	}
	
	/// <summary>
	/// Only 1 and 0 are acted on. A no answer is saved, then passed to a rate_us_check component if
	/// one is found in the scene.
	/// </summary>
	public void yes_or_no(int answer)
	{
		if(answer == 1)
		{
			rate_us_check.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us", 1);
			check_is_heyzap_avail();
		}else if(answer == 0)
		{
			rate_us_check.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us", 0);
			rate_us_check rate_check = ((rate_us_check)FindObjectOfType(typeof(rate_us_check)));
			if(rate_check != null) {
				rate_check.Do_Rate_Us_Things();
			}
		}
	}
	
	/// <summary>
	/// While rate_us_pressed is 0, the panel shows on level 1 and on every level divisible by 4:
	/// level 8 shows it, level 6 hides it. should_show_rate_us is set true only in the level 1
	/// case.
	/// </summary>
	public void check_is_heyzap_avail()
	{
		if(PlayerPrefs.GetInt("rate_us_pressed", 0) == 0 && GameManager.level_no == 1)
		{
				should_show_rate_us = true;
				rate_us_panel.SetActive(true);
		}else if(PlayerPrefs.GetInt("rate_us_pressed", 0) == 0 && GameManager.level_no % 4 == 0)
		{
				rate_us_iterator ++ ;
				should_show_rate_us = false;
				rate_us_panel.SetActive(true);
		}else{
				rate_us_iterator ++ ;
				rate_us_panel.SetActive(false);
		}
	}
	
	/// <summary>
	/// The level's coins are credited to the saved total a second time, then the shown total is
	/// doubled. With 140 earned, the save gains another 140 and both labels read 280.
	/// </summary>
	public void reward_video_add_coins()
	{
		int temp_total_coins = PlayerPrefs.GetInt("total_coins");
		temp_total_coins += total_coins;
		PlayerPrefs.SetInt("total_coins", temp_total_coins);
		
		doubled_panel.SetActive(true);
		total_coins += total_coins;
		double_coins_text.text = total_coins.ToString();
		game_end_total_coins.text = total_coins.ToString();
	}
	
	public void back_not_enough_coin()
	{
		not_enough_coin_panel.SetActive(false);
		Camera.main.SendMessage("Click");
	}
	
	public void exit()
	{
		Application.Quit();
	}
	
	public void fb()
	{
	}
	
	public void update_rocket_count_left(int count)
	{
	}
	
	public void close_doubled_panel()
	{
		doubled_panel.SetActive(false);
	}
	
	
	public void share_game_simple()
	{
		((Share)FindObjectOfType(typeof(Share))).share_game();
	}
	
	public void Show_Banner()
	{
		Advertisements.Instance.ShowBanner (BannerPosition.BOTTOM, BannerType.SmartBanner);
	}
	public void Hide_Banner()
	{
		Advertisements.Instance.HideBanner ();
	}
	
	/// <summary>
	/// Maps a network name to an advertiser. null or any unmatched string falls through to the
	/// default ShowInterstitial with no advertiser argument.
	/// </summary>
	public void show_ad_without_date_checker(string ad_is = null)
	{
		if(ad_is == "unity")
		{
			Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Unity);
		}else if(ad_is == "chartboost")
		{
			Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Chartboost);
		}else if(ad_is == "admob")
		{
			Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Admob);
		}else if(ad_is == "facebook")
		{
			Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Facebook);
		}else if(ad_is == "heyzap")
		{
			Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Heyzap);
		}else if(ad_is == "applovin")
		{
			Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.AppLovin);
		}else{
			Advertisements.Instance.ShowInterstitial();
		}
	}
	
	/// <summary>
	/// Uses the same name mapping, but only when the stored country string differs from one
	/// excluded value or preloadingscene.ignore_country is set, and only when
	/// read_date_starter.dev_release is true. Otherwise nothing is shown.
	/// </summary>
	public void show_ad_with_date_checker(string ad_is = null)
	{
		if (PlayerPrefs.GetString ("which_country") != "Pakistan" || preloadingscene.ignore_country) 
		{
			if(read_date_starter.dev_release)
			{
				if(ad_is == "unity")
				{
					Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Unity);
				}else if(ad_is == "chartboost")
				{
					Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Chartboost);
				}else if(ad_is == "admob")
				{
					Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Admob);
				}else if(ad_is == "facebook")
				{
					Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Facebook);
				}else if(ad_is == "heyzap")
				{
					Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.Heyzap);
				}else if(ad_is == "applovin")
				{
					Advertisements.Instance.ShowInterstitial (SupportedAdvertisers.AppLovin);
				}else{
					Advertisements.Instance.ShowInterstitial();
				}
			}
		}
	}
}
