/*
 * Draws an immediate-mode store scaled from a 1280×800 layout, shown while is_store_selected is
 * true. The first frame after opening pauses time. The back button and the play button (outside
 * gameplay) resume time and reset the pause flag, and play also sends start_play. Buttons buy
 * medic or air strike packs from fixed price and count tables, storing the coins and counts in
 * PlayerPrefs. When coins are short, a prompt replaces the store until its ok button is pressed.
 */
using UnityEngine;

public class store1 : MonoBehaviour {
	
	//--------------Called to get the skin component
	[Header("*************")]
	[Header("Scripts_InScene")]
	[Header("*************")]
	public GUISkin skin;

	/// <summary>
	/// Marks that the pause for the current opening has already been applied.
	/// </summary>
	private bool called = false;
	float native_width = 1280;
	float native_height = 800;
	
	private int total_coins;
	
	//-------------for not_enough_r prop message
	private bool show_not_enough_prompt = false;
	/// <summary>
	/// This matches the full design area, so after scaling the dim backdrop fills the screen.
	/// </summary>
	public Rect not_coin_main_bgR = new Rect(0,0,1280,800);
	
	private bool show_money_deals;
	private int total_medi_pack;
	private int total_air_strike_pack;
	private int shield_selected;
	private int armour_type_equipped;

	//------------store scene variables
	
	[Header("*************")]
	[Header("Store_Main")]
	[Header("*************")]
	public Texture2D store_bg;
	public Rect store_bgR;
	public Rect total_coins_labelR;
	public GUIStyle play_btn;
	public Rect play_btnR;
	public bool is_store_selected;
	
	//------------Medi Pack Rects
	public GUIStyle [] medi_pack_screen_btn ;
	public Rect [] medi_pack_screen_btnR;
	public Rect medi_pack_labelR;
	
	/// <summary>
	/// Index-aligned with medi_pack_deal and the button arrays: index 1 gives 3 packs for 800
	/// coins. The loops run over the Rect array length, so it must not exceed these tables.
	/// </summary>
	private int [] medi_prices = new int[]{500, 800, 1000};
	private int [] medi_pack_deal = new int[]{1, 3, 5};
	
	//--------------------air_strike
	public GUIStyle [] air_strike_screen_btn;
	public Rect [] air_strike_screen_btnR;
	public Rect air_strike_labelR;
	
	private int [] air_strike_prices = new int[]{500, 800, 1000};
	private int [] air_strike_pack_deal = new int[]{1, 3, 5};
	
	//--------------------armour
	public GUIStyle armour_btn ;
	public Rect armour_btnR  ;
	
	//back btn
	public GUIStyle back_btn ;
	public Rect back_btnR  ;
	
	//-------Not_enough Coin
	[Header("*************")]
	[Header("Not_enough_Coin")]
	[Header("*************")]
	public Texture2D not_coin_main_bg;
	public Texture2D not_coin_bg;
	public Rect not_coin_bgR;
	public GUIStyle ok_btn;
	public Rect ok_btnR;
	
	void Awake()
	{
		is_store_selected = false;  
		// Done in Awake so Start reads keys that already exist.
		set_player_prefs();
	}
	
	// Use this for initialization
	void Start () 
	{
		armour_type_equipped = PlayerPrefs.GetInt("armour_selected");
		get_count_of_items();
	}

	void Update()
	{
	}

	public bool is_game_play;
	void OnGUI()
	{
		if (is_store_selected)
		{
			// A 1920×1200 screen gives rx = ry = 1.5, and the matrix stretches every Rect by that
			// factor.
			float rx = Screen.width / native_width;
			float ry = Screen.height / native_height;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx,ry, 1));
			
			// called is cleared when the store closes, so each opening pauses the game again.
			if (called == false)
			{
				Time.timeScale = 0;
				called = true;
			}
			if (show_not_enough_prompt == false)
			{
				GUI.DrawTexture(store_bgR,store_bg);
				// The skin needs at least 12 custom styles, since indices 8 and 11 are used.
				GUI.Label(total_coins_labelR,total_coins.ToString(),skin.customStyles[8]);

				if(is_game_play == false)
				{
					if(GUI.Button(play_btnR,"",play_btn))
					{
						Time.timeScale = 1;
						is_store_selected = false;
						called = false;
						gameObject.SendMessage("start_play");
					}
				}
				if(GUI.Button(back_btnR, "",back_btn))
				{
					Time.timeScale = 1;
					is_store_selected = false;
					called = false;
				}
	

				//------------medi_pack
				for(int i=0; i<medi_pack_screen_btnR.Length;i++)
				{
					if(GUI.Button(medi_pack_screen_btnR[i], "",medi_pack_screen_btn[i]))
					{
						buy_medic_pack(medi_pack_deal[i],medi_prices[i]);
					}
					// The price label is drawn over the same Rect as its button.
					GUI.Label(medi_pack_screen_btnR[i],medi_prices[i].ToString(),skin.customStyles[11]);
				}


				//------------air_strike
				for(int i=0; i<air_strike_screen_btnR.Length;i++)
				{
					if(GUI.Button(air_strike_screen_btnR[i], "",air_strike_screen_btn[i]))
					{
						buy_air_strike_pack(air_strike_pack_deal[i] , air_strike_prices[i]);
					}
					GUI.Label(air_strike_screen_btnR[i],air_strike_prices[i].ToString(),skin.customStyles[11]);
				}


			}
			// This is a separate if rather than else, so a failed purchase above shows the prompt
			// in the same pass.
			if (show_not_enough_prompt == true)
			{
				GUI.DrawTexture(not_coin_main_bgR , not_coin_main_bg);
				GUI.DrawTexture(not_coin_bgR , not_coin_bg);
				if (GUI.Button(ok_btnR, "",ok_btn))
				{
					show_not_enough_prompt = false;
				}
				
			}			
		}		
	}


	private void set_player_prefs()
	{

	
		if(!PlayerPrefs.HasKey("total_coins"))
		{
			PlayerPrefs.SetInt("total_coins" , 0);
		}
		
		if(!PlayerPrefs.HasKey("air_strike_count"))
		{
			PlayerPrefs.SetInt("air_strike_count" , 1);
		}
		
		if(!PlayerPrefs.HasKey("medic_pack_count"))
		{
			PlayerPrefs.SetInt("medic_pack_count" , 1);
		}
		
		if(!PlayerPrefs.HasKey("armour_selected"))
		{
			// The default -1 is what Start reads as the equipped armour type on a fresh install.
			PlayerPrefs.SetInt("armour_selected" , -1);
		}
		
		if(!PlayerPrefs.HasKey("armour_equipped"))
		{
			PlayerPrefs.SetInt("armour_equipped" , 0);
		}
	}
	
	void OnDisable()
	{
		// Resuming here keeps a disabled store from leaving the game paused.
		Time.timeScale = 1;
	}
	
	public void get_count_of_items()
	{
		total_coins = PlayerPrefs.GetInt("total_coins");
		total_medi_pack = PlayerPrefs.GetInt("medic_pack_count");
		total_air_strike_pack = PlayerPrefs.GetInt("air_strike_count");
		
		if(is_game_play == true)
		{
			// In gameplay, this object needs a refresh_values receiver, since SendMessage reports
			// an error otherwise.
			this.gameObject.SendMessage("refresh_values");
		}

	}
	
	public void buy_medic_pack(int medic_count , int current_price)
	{
		// With 1000 coins, the 800-coin deal leaves 200 and adds 3 medic packs.
		if(total_coins >= current_price)
		{
			total_coins -= current_price;
			PlayerPrefs.SetInt("total_coins" , total_coins);
			
			total_medi_pack += medic_count;
			PlayerPrefs.SetInt("medic_pack_count" , total_medi_pack);
			
			get_count_of_items();
		}
		else
		{
			show_not_enough_prompt = true;
		}
	}
	
	public void buy_air_strike_pack(int air_strike_count , int current_price )
	{
		if(total_coins >= current_price)
		{
			total_coins -= current_price;
			PlayerPrefs.SetInt("total_coins" , total_coins);
			
			total_air_strike_pack += air_strike_count;
			PlayerPrefs.SetInt("air_strike_count" , total_air_strike_pack );
			
			get_count_of_items();
		}
		else
		{
			show_not_enough_prompt = true;
		}
	}
}
