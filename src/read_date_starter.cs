/*
 * Works out its own static dev_release, separate from the one in read_date, using the same rule.
 * Awake reads the stored dev_rel flag and compares today's UTC day, month and year with the
 * expected values only when the flag is 0.
 */
using UnityEngine;

public class read_date_starter : MonoBehaviour
{
    public int expected_date = 28;
    public int expected_month = 5;
    public int expected_year = 2016;

    public static bool dev_release = false;

    int date;
    int month;
    int year;

    public GUIStyle text_style;


    private void Awake()
    {

        if (!PlayerPrefs.HasKey("dev_rel"))
        {
            PlayerPrefs.SetInt("dev_rel", 0);
        }

        if (PlayerPrefs.GetInt("dev_rel") == 0)
        {



            date = int.Parse(System.DateTime.UtcNow.ToString("dd"));
            month = int.Parse(System.DateTime.UtcNow.ToString("MM"));
            year = int.Parse(System.DateTime.UtcNow.ToString("yyyy"));

            compare_to_release();
        }
        else
        {
            dev_release = true;
        }
    }


    public void compare_to_release()
    {
        bool match_found = false;


        // With 28/5/2016, the date 15/3/2017 passes on the year alone. The date 30/4/2016 fails
        // every branch, because 30 ≥ 28 but month 4 is below 5.
        if (year > expected_year)
        {
            match_found = true;
        }
        else
        if ((month > expected_month) && (year >= expected_year))
        {
            match_found = true;
        }
        else
        if ((date >= expected_date) && (month >= expected_month) && (year >= expected_year))
        {
            match_found = true;
        }

        if (match_found)
        {
            // When the date matches but the country test fails, dev_release keeps its previous
            // value and nothing is stored, so the comparison runs again on the next launch.
            if(PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country)
            {
                dev_release = true;
                PlayerPrefs.SetInt("dev_rel", 1);
            }
        }
        else
        {
            dev_release = false;
        }
    }

}
