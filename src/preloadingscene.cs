/*
 * Runs the first scene. It seeds default PlayerPrefs, starts loading main_menu in the background
 * and asks for ad consent before showing the loading panel. Debug builds wipe all prefs in Awake
 * and switch to testing values: an earlier expected year on the date checkers, the country check
 * ignored and a larger coin default. Start uses those values afterwards, through ignore_country
 * and set_player_prefs. The scene switch only happens once now_start is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class preloadingscene : MonoBehaviour
{
    /// <summary>
    /// Written only when total_coins is missing. It is 10 in release builds, and 999999 or 20 in
    /// debug builds depending on doNotIncreaseCoins.
    /// </summary>
    int default_coins = 10;

    /// <summary>
    /// Static copy of can_ignour_country, made in Start. can_enable reads it to skip its country
    /// check.
    /// </summary>
    public static bool ignore_country;  // this is calculated automatically
	[HideInInspector]
	public bool can_ignour_country;		// this works only in test mode
    public bool doNotIncreaseCoins;
    public bool doNotAlterDateChecker;

    public GameObject loading_panel;
    public GameObject dialog;
    private AsyncOperation asyncOperation;
    public GameObject date_checker;

    // Use this for initialization
    void Awake()
    {
        // Debug builds start from empty prefs and return early, so the release values below are
        // never applied to them.
        if (Debug.isDebugBuild)
        {
            PlayerPrefs.DeleteAll();
            MakeTestingModeEnable();
            return;
        }

        can_ignour_country = false;
        default_coins = 10;

        
    }

    /// <summary>
    /// Called only from Awake in debug builds. When date_checker is set, it sets expected_year to
    /// 2010 on both its read_date and read_date_starter components.
    /// </summary>
    void MakeTestingModeEnable()
    {
        if (date_checker && !doNotAlterDateChecker)
        {
            date_checker.GetComponent<read_date>().expected_year = 2010;
            date_checker.GetComponent<read_date_starter>().expected_year = 2010;
        }

        can_ignour_country = true;
        if (!doNotIncreaseCoins)
        {
            default_coins = 999999;
        }
        else
        {
            default_coins = 20;
        }
    }

    void Start()
    {
        // Copied in Start, after Awake has chosen the debug or release value.
        ignore_country = can_ignour_country;

        set_player_prefs();

        // Loading begins at once, but with allowSceneActivation false the scene is held back until
        // now_start sets it true.
        asyncOperation = SceneManager.LoadSceneAsync("main_menu");
        asyncOperation.allowSceneActivation = false;

        // If consent was already stored, the dialog is skipped and ads start now; otherwise
        // yes_consent continues the flow once called.
        if (Advertisements.Instance.UserConsentWasSet())
        {
            dialog.SetActive(false);
            consent_taken();
        }
        else
        {
            dialog.SetActive(true);
        }
    }

    public void now_start()
    {
        asyncOperation.allowSceneActivation = true;//using asynchronous operation to move on the next scene
    }

    /// <summary>
    /// Saves the answer, then follows the same path as a stored consent: hide the dialog,
    /// initialize ads and show the loading panel.
    /// </summary>
    public void yes_consent(bool consent)
    {
        Advertisements.Instance.SetUserConsent(consent);
        dialog.SetActive(false);
		consent_taken ();

    }

    public void start_loading()
    {
        loading_panel.SetActive(true);
    }

	public void consent_taken()
	{
		Advertisements.Instance.Initialize();
		start_loading ();
	}


    /// <summary>
    /// Each key is written only when it is missing, so saved progress such as coin totals is kept.
    /// After the debug DeleteAll, every default is written again.
    /// </summary>
    public void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey("which_country"))
        {
            PlayerPrefs.SetString("which_country", "");
        }
        if (!PlayerPrefs.HasKey("fake_loading_time_factor"))
        {
            PlayerPrefs.SetFloat("fake_loading_time_factor", 6f);//on later version bundle identifiers this plyerpref is deleted so we have to reintialize them
        }

        if (!PlayerPrefs.HasKey("total_coins"))
        {
            PlayerPrefs.SetInt("total_coins", default_coins);
        }
        if (!PlayerPrefs.HasKey("level_end_total_fps"))
        {
            PlayerPrefs.SetFloat("level_end_total_fps", 30f);
        }
        if (!PlayerPrefs.HasKey("sen_value"))
        {
            PlayerPrefs.SetFloat("sen_value", 0.5f);
        }
        if (!PlayerPrefs.HasKey("which_country"))
        {
            PlayerPrefs.SetString("which_country", "");
        }
        if (!PlayerPrefs.HasKey("air_strike_count"))
        {
            PlayerPrefs.SetInt("air_strike_count", 1);
        }
        if (!PlayerPrefs.HasKey("medic_pack_count"))
        {
            PlayerPrefs.SetInt("medic_pack_count", 2);
        }
        if (!PlayerPrefs.HasKey("yes_no_rate_us"))
        {
            PlayerPrefs.SetInt("yes_no_rate_us", -1);
        }
        if (!PlayerPrefs.HasKey("grenade_count"))
        {
            PlayerPrefs.SetInt("grenade_count", 2);
        }
        if (!PlayerPrefs.HasKey("tut"))
        {
            PlayerPrefs.SetInt("tut", 0);
        }
        if (!PlayerPrefs.HasKey("rate_us_pressed"))
        {
            PlayerPrefs.SetInt("rate_us_pressed", 0);
        }
        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", 1f);
        }
        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", 1f);
        }
        
        // Refreshes each show_values in the scene so its display reflects the values just seeded.
        foreach (show_values c in FindObjectsOfType(typeof(show_values)) as show_values[])
        {
            c.show();
        }

    }
}
