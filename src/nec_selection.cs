/*
 * Backs a coin-pack shop panel. Awake and Start both write each pack's coin count and price into
 * its text fields and ask the object tagged ads_obj for coin values. Each buy button plays a
 * "Coin" sound, registers this GameObject with ads_obj as the callback target, then asks it to buy
 * the matching cash pack, 1 to 6. ads_obj is looked up again whenever it is null, so buttons still
 * reach it if it was missing earlier. The opener records the previous panel through
 * set_prev_panel, and ok_pressed hides this panel.
 */
using GleyMobileAds;
using UnityEngine;
using UnityEngine.UI;

public class nec_selection : MonoBehaviour {
    public GameObject main_menu_panel;
    GameObject prev_panel=null;
    /// <summary>
    /// Read in parallel with pack_coins_text_fields, so it needs at least as many entries.
    /// </summary>
    public int[] coins_count;
    /// <summary>
    /// Read in parallel with pack_price_text_fields, so it needs at least as many entries.
    /// </summary>
    public string[] buy_prices;
    public Text[] pack_coins_text_fields;
    public Text[] pack_price_text_fields;
    public static int pack_one_coins;
    GameObject ads_obj;
    // Use this for initialization
    void Start () {
        assign_values();
        ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
    }

    /// <summary>
    /// Awake fills the texts before the first frame; Start repeats it and also sets ads_obj.
    /// </summary>
    void Awake()
    {
        assign_values();
    }
    public void ok_pressed()
    {
        if (GameObject.FindGameObjectWithTag("custom_banner") != null)
        {
            // DontRequireReceiver keeps the banner object from logging an error if it has no
            // screen_change method.
            GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        }
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("nec_panel_back_pressed");
        }
        if (Camera.main)
        {
            Camera.main.SendMessage("Click2", SendMessageOptions.DontRequireReceiver);

        }
        // prev_panel must already be set by set_prev_panel, since it is read here; both branches
        // only hide this panel.
        if (prev_panel.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

    }
    public void set_prev_panel( GameObject setter_obj)
    {
        prev_panel = setter_obj;
    }
    public void remove_ads()
    {
        Camera.main.SendMessage("Click");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }

    public void buy_coins_pack_one()
    {
        // Schedules off_animation one second later; its body is empty here.
        Invoke("off_animation", 1f);
        if (Camera.main)
        {
            Camera.main.SendMessage("Coin");

        }
        Debug.Log("pack one");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            // The callback target is sent before the buy request, so ads_obj already holds it when
            // the purchase message arrives.
            ads_obj.SendMessage("get_callback_gameobject" , this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_1");
        }
    }
    /// <summary>
    /// Same sequence as pack one, requesting buy_cash_pack_2; the methods below follow it for packs
    /// 3 to 6.
    /// </summary>
    public void buy_coins_pack_two()
    {
        Invoke("off_animation", 1f);
        if (Camera.main)
        {
            Camera.main.SendMessage("Coin");

        }
        Debug.Log("pack two");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_2");
        }
    }
    public void buy_coins_pack_three()
    {
        Invoke("off_animation", 1f);

        if (Camera.main)
        {
            Camera.main.SendMessage("Coin");

        }
        Debug.Log("pack three");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_3");
        }
    }
    public void buy_coins_pack_fourth()
    {
        Invoke("off_animation", 1f);

        if (Camera.main)
        {
            Camera.main.SendMessage("Coin");

        }
        Debug.Log("pack fourth");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_4");
        }
    }
    public void buy_coins_pack_fifth()
    {
        Invoke("off_animation", 1f);
        if (Camera.main)
        {
            Camera.main.SendMessage("Coin");

        }
        Debug.Log("pack fifth");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_5");
        }
    }
    public void buy_coins_pack_sixth()
    {
        Invoke("off_animation", 1f);
        if (Camera.main)
        {
            Camera.main.SendMessage("Coin");

        }
        Debug.Log("pack sixth");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_6");
        }
    }

    public void off_animation()
    {
       
    }

    public void assign_values()
    {
        // Each loop runs over the text fields, so extra entries in coins_count or buy_prices are
        // ignored.
        for (int i = 0; i < pack_coins_text_fields.Length; i++)
        {
            pack_coins_text_fields[i].text = coins_count[i].ToString();
        }
        for (int j = 0; j < pack_price_text_fields.Length; j++)
        {
            pack_price_text_fields[j].text = buy_prices[j].ToString();
        }
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {

            ads_obj.SendMessage("get_values_of_coins");
        }

    }
}
