/*
 * Runs a UI-panel store with medic and air strike tabs. Each purchase reads its count and price
 * from the purchase_meta on the clicked object and deducts from PlayerPrefs coins. When coins are
 * short, nec_panel opens and is given this object. Gameplay is detected by a Player-tagged object;
 * in that case enabling pauses time, and disabling always resumes it. get_count_of_items reloads
 * the counts and refreshes every show_values, plus the store_item_controller during gameplay.
 */
using UnityEngine;

public class store_selection : MonoBehaviour {

	public GameObject[] price_buy_panels;

	public GameObject[] panels;

	public GameObject[] button_medic_aistrike;

	public GameObject[] panel_medic_airstirke;

	public GameObject level_selection_panel;

	public GameObject nec_panel;

	public GameObject loading_panel;

	/// <summary>
	/// This is the tab shown at start; both tab arrays need at least two index-aligned entries.
	/// </summary>
	private int panel_to_activate = 1;

	private bool is_game_play;

	void Start()
	{
		foreach(GameObject obj in button_medic_aistrike)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in price_buy_panels)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in panel_medic_airstirke)
		{
			obj.SetActive(false);
		}

		button_medic_aistrike[panel_to_activate].SetActive(true);
		panel_medic_airstirke[panel_to_activate].SetActive(true);

		set_player_prefs();

		// Checked only here, so the first OnEnable, which runs before Start, still sees false;
		// Start does the pause instead.
		if(GameObject.FindGameObjectWithTag("Player") != null)
		{
			is_game_play = true;

		}
			

		get_count_of_items();

		if(is_game_play)
			Time.timeScale = 0;
	
	}

	void OnEnable()
	{
		// On later re-enables, the flag is already set from Start.
		if(is_game_play)
			Time.timeScale = 0;

		get_count_of_items();
	}

	void OnDisable()
	{
		Time.timeScale = 1;
	}


	public void buy_medic_pack(GameObject obj_clicked)
	{
		purchase_meta purchase_script = obj_clicked.GetComponent<purchase_meta> () as purchase_meta;

		int count = purchase_script.number_of_items;
		int price = purchase_script.price;

		// With 500 coins and a price of 800, nothing is deducted and the shortage panel opens.
		if(total_coins >= price)
		{
			//true purchase
			total_coins -= price;
			PlayerPrefs.SetInt("total_coins" , total_coins);

			total_medi_pack += count;
			PlayerPrefs.SetInt("medic_pack_count" , total_medi_pack );

			get_count_of_items();
		}
		else
		{
			//show nece
			nec_panel.SetActive(true);
			nec_panel.SendMessage("set_prev_panel" , this.gameObject);
		}

		// Click is sent only when a camera tagged MainCamera exists.
		if(Camera.main)
			Camera.main.SendMessage("Click");		
	}

	public void buy_air_strike_pack(GameObject obj_clicked)
	{

		purchase_meta purchase_script = obj_clicked.GetComponent<purchase_meta> () as purchase_meta;

		int count = purchase_script.number_of_items;
		int price = purchase_script.price;

		if(total_coins >= price)
		{
			//true purchase
			total_coins -= price;
			PlayerPrefs.SetInt("total_coins" , total_coins);

			total_air_strike_pack += count;
			PlayerPrefs.SetInt("air_strike_count" , total_air_strike_pack );

			get_count_of_items();
		}
		else
		{
			//show nece
			nec_panel.SetActive(true);
			nec_panel.SendMessage("set_prev_panel" , this.gameObject);
		}

		if(Camera.main)
			Camera.main.SendMessage("Click");		
	}


	public void back_pressed()
	{
		if(GameObject.FindGameObjectWithTag("custom_banner") != null)
		{
			GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change" , SendMessageOptions.DontRequireReceiver);
		}

		if(is_game_play)
		{
			GameObject.FindGameObjectWithTag("ingamegui").SendMessage("Hide_Banner");
			this.gameObject.SetActive(false);
		}
		else
			this.gameObject.SetActive(false);
		// prev_panel is set only through set_prev_panel; while it is null, nothing is reactivated.
		if(prev_panel != null)
			prev_panel.SetActive(true);

		if(Camera.main)
			Camera.main.SendMessage("Click");		
	}


	public void get_count_of_items()
	{
		total_coins = PlayerPrefs.GetInt("total_coins");
		total_medi_pack = PlayerPrefs.GetInt("medic_pack_count");
		total_air_strike_pack = PlayerPrefs.GetInt("air_strike_count");

		// FindObjectsOfType finds only active objects, so inactive show_values keep old text.
		foreach(show_values script in FindObjectsOfType(typeof(show_values)) as show_values[])
		{
			script.show();
		}

		// In gameplay, a store_item_controller must exist, because FindObjectOfType returns null
		// otherwise.
		if(is_game_play)
		{
			(FindObjectOfType(typeof(store_item_controller)) as store_item_controller).calculate_variable_values();
		}
	}


	private int total_coins;

	private int total_medi_pack;

	private int total_air_strike_pack;

	public void set_prev_panel(GameObject obj)
	{
		prev_panel = obj;
	}

	private GameObject prev_panel;


	void set_player_prefs()
	{
	}


	GameObject prev_panel_for_header;

	public void prev_panel_rec(GameObject obj)
	{
		prev_panel_for_header = obj;
	}



	public void open_nec_panel()
	{
		nec_panel.SetActive(true);
	}


	/// <summary>
	/// no must be a valid index into both tab arrays; only that pair stays active.
	/// </summary>
	public void button_item_clicked(int no)
	{
		foreach(GameObject obj in button_medic_aistrike)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in panel_medic_airstirke)
		{
			obj.SetActive(false);
		}

		button_medic_aistrike[no].SetActive(true);
		panel_medic_airstirke[no].SetActive(true);

		if(Camera.main)
			Camera.main.SendMessage("Click");		
	}



	public void Show_Price_Panel(int index)
	{
		foreach(GameObject obj in price_buy_panels)
			obj.SetActive(false);

		// Exactly one price panel is left visible; index must be in range.
		price_buy_panels[index].SetActive(true);
	}
}
