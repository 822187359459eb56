using UnityEngine;
using UnityEngine.UI;

public class links : MonoBehaviour
{
    private string android_app_link = "https://play.google.com/store/apps/details?id=com.example.game";

    private string android_more_games = "https://play.google.com/store/apps/developer?id=Example+Studio";


    /// <summary>
    /// App Store ids, appended to the itms-apps prefix only on iPhone builds.
    /// </summary>
    public string ios_rate_app = "0000000000";
    public string ios_more_app = "0000000000";

    private string amazon_app_link = "amzn://apps/android?p=com.example.game";
    private string amazon_more_games = "amzn://apps/android?p=com.example.game&showAll=1";

    public game_for plate_form;
    /// <summary>
    /// Empty until this component's Awake runs, so readers must run after it.
    /// </summary>
    public static string rate_us_link = "";
    public static string more_games_link = "";
    /// <summary>
    /// Has a default Play Store link, and the Amazon branch never assigns it, so Amazon builds keep
    /// that default unless running on iPhone.
    /// </summary>
    public static string more_games_link1 = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public static string privacy_link = "https://studio.example/privacy-policy/";
    public static string fb_link = "https://www.facebook.com/ExampleStudio";

    public enum game_for
    {
        android,
        amazon
    };

    void Awake()
    {
        if (plate_form == game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
            more_games_link1 = android_more_games;
        }
        else
        {
            rate_us_link = amazon_app_link; more_games_link = amazon_more_games;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app; more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app; more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Repeats the Awake selection, except that the android branch here leaves more_games_link1
        // as Awake set it.
        if (plate_form == game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
        }
        else
        {
            rate_us_link = amazon_app_link; more_games_link = amazon_more_games;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app; more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app; more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
        }
    }

}
