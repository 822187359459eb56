/*
 * Drives the main-menu weapon picker, whose gun slots start at index 1. When the panel is enabled,
 * it refreshes every coin display and shows the stored weapon. The next and previous buttons cycle
 * current_weapon through slots 1 to total_weapons minus 1, wrapping at each end. buy_weapon spends
 * PlayerPrefs coins to unlock and select the shown weapon. next_pressed copies that weapon's saved
 * clip size and damage into game_data before opening the loading panel. When the main-menu
 * tutorial is running, several buttons also notify its manager by message.
 */
using UnityEngine;
using UnityEngine.UI;

public class weapon_selection : MonoBehaviour
{

    int total_weapons = 3;
    private int current_weapon;

    public static bool is_weapon_selection = false;
    public GameObject[] guns;
    public GameObject banner_panel;
    public GameObject loading_panel;
    public GameObject not_enough_coinobj;
    public GameObject level_sel_panel;
    public GameObject store_panel;
    public GameObject weapon_upgrade_panel;
    int panel_to_activate = 1;


    void Awake()
    {
    }
    void OnEnable()
    {

        show_total_coins();

      


        // total_weapons keeps its default of 3 until the line below. activate_weapon reads
        // guns.Length directly, so it does not depend on that value.
        activate_weapon();

        total_weapons = guns.Length;


       
        
        
    }

    /// <summary>
    /// Gun slots start at 1, and index 0 is never shown. A stored weapon number of 0, or one past
    /// the last slot, is treated as 1.
    /// </summary>
    public void activate_weapon()
    {
        int idx = game_data.Instance.get_ist_weapon_no();
        for (int i = 1; i < guns.Length; ++i)
        {

            // At i = 1, an out-of-range number is reset to 1 before the comparison. For example,
            // with four slots and a stored 5, guns[1] is shown, guns[2] and guns[3] are hidden,
            // and 1 is saved. With fewer than two slots the loop never runs, and the stored number
            // is saved unchanged.
            if (idx == 0 || idx >= guns.Length)
            {
                guns[1].SetActive(true);
                idx = 1;
            }

            if (i == idx)
            {
                
                if (idx < guns.Length)
                {
                    guns[idx].SetActive(true);
                   
                }
                else
                {
                    idx = 1;
                    guns[idx].SetActive(true);
                    Debug.Log("guns number is wrongly selected");
                }
            }
            else
            {
                guns[i].SetActive(false);
            }
        }
        current_weapon = idx;
        // The final selection is mirrored into PlayerPrefs under the current_weapon key.
        PlayerPrefs.SetInt("current_weapon", current_weapon);
    }


    public void disable_all()
    {
        for (int i = 1; i < guns.Length; ++i)
        {

            if (guns[i] != null)
            {
                guns[i].SetActive(false);
            }
        }

    }

    public void next_weapon_btn_click()
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Weapon_selection_btn_Pressed");

        }
        guns[current_weapon].SetActive(false);
        current_weapon++;
        // Wraps past the last slot back to 1. With four slots, 3 steps to 4 and wraps to 1. Slot 0
        // is skipped.
        if (current_weapon >= total_weapons)
        {
            current_weapon = 1;
        }
        guns[current_weapon].SetActive(true);
        Camera.main.SendMessage("Click");
    }

    public void prev_weapon_btn_click()
    {

        guns[current_weapon].SetActive(false);
        current_weapon--;
        // Wraps below slot 1 to the last slot. With four slots, 1 steps to 0 and becomes 3.
        if (current_weapon <=0)
        {
            current_weapon = total_weapons - 1;
        }
        guns[current_weapon].SetActive(true);
        Camera.main.SendMessage("Click");
    }



    public void show_total_coins()
    {
        foreach (show_values _value in (show_values[])Object.FindObjectsOfType(typeof(show_values))) { _value.show(); }
    }

    public void buy_weapon(Text coins_req)
    {
        int total_coins = PlayerPrefs.GetInt("total_coins", 0);
        // The price is parsed from the label text, and int.Parse throws if that text is not a
        // whole number. A balance equal to the price is enough to buy.
        int coins_req_int = int.Parse(coins_req.text);
        if (total_coins >= coins_req_int)
        {
            // A purchase marks the shown weapon as unlocked and makes it the selection in
            // PlayerPrefs and game_data. It then hides every slot and re-runs activate_weapon, so
            // only the bought weapon is visible.
            PlayerPrefs.SetInt("weapons_unlocked_" + current_weapon, 1);
            PlayerPrefs.SetInt("current_weapon", current_weapon);

            game_data.Instance.set_ist_weapon_no(current_weapon);
            disable_all();
            activate_weapon();

            total_coins -= coins_req_int;
            PlayerPrefs.SetInt("total_coins", total_coins);
            show_total_coins();
        }
        else
        {
            if (not_enough_coinobj != null)
            {
                not_enough_coinobj.SetActive(true);
                // The popup is shown and given this panel through set_prev_panel.
                not_enough_coinobj.SendMessage("set_prev_panel", this.gameObject);
                
            }
        }
        

        Camera.main.SendMessage("Click");
    }

    public void set_game_data_values()
    {
        game_data.Instance.set_ist_weapon_no(current_weapon);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a weapon with no saved stats gets
        // clip size and damage 0.
        game_data.Instance.ist_clip_size = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString() + "_clipsize");
        game_data.Instance.ist_damage = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString() + "_damage");
    }

    public void next_pressed()
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("weapon_next_btn_pressed");

        }
        // game_data is filled while this panel is still active. Only then is the panel hidden and
        // loading started with the argument "1".
        set_game_data_values();
        this.gameObject.SetActive(false);
        loading_panel.SetActive(true);
       loading_panel.SendMessage("start_loading", "1");
        Camera.main.SendMessage("Click");
    }

    public void back_pressed()
    {
        banner_panel.SetActive(true);
        if (GameObject.FindGameObjectWithTag("custom_banner") != null)
        {
            // The banner message uses DontRequireReceiver, so a tagged banner without a
            // screen_change method causes no error.
            GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        }
        this.gameObject.SetActive(false);
        Camera.main.SendMessage("Click2");
    }

    public void rate_us_pressed()
    {
        Camera.main.SendMessage("Click");
    }

    public void open_store()
    {
        store_panel.SetActive(true);
        
    }

    public void upgrade_weapon(int weapon_num)
    {
        if (GameObject.FindGameObjectWithTag("custom_banner") != null)
        {
            GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        }

        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Weapon_selection_upgrade_Pressed");

        }
        // The chosen weapon number is stored in a static field before the upgrade panel is
        // enabled.
        GameManager.weapon_upgrade_no = weapon_num;
        weapon_upgrade_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }

}
