// The `main_menu` scene: language, settings, mission and level selection, weapons, the item store,
// the coin packs, rate-us, links, house ads and the main-menu tutorial.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
	public const int Levels = 30;	// mission_sel_locking.levels_in_mission: the level buttons of the panel

	/// <summary>
	/// Builds the whole main menu in code on one canvas and wires every field and button callback.
	/// Several steps depend on what an earlier step created: the sound button must exist before the
	/// tutorial's sound hint reuses it, the level arrays before the scroll takes them, and the
	/// loading panel's loading_text before the house ads are assigned to it.
	/// </summary>
	public static void Build()
	{
		// The camera is created before any scene object.
		PreloadingScene.MainCamera();

		GameObject menu_obj = Kit.Obj("menu");
		// main_menu_1 is the hub: most buttons below call one of its methods, and it receives
		// every panel so it can switch between them.
		main_menu_1 menu = menu_obj.AddComponent<main_menu_1>();
		menu_obj.AddComponent<Share>();

		Transform canvas = Kit.Add<RectTransform>("canvas").transform;
		GameObject background = Kit.Add<RawImage>("background", canvas).gameObject;
		// The background's fade component gets its animation curve here; the title's fade is set
		// up the same way further down.
		Fade(background.AddComponent<curve_fadeout>());

		// ---- panels (inactive ones are opened by the menu) ----
		GameObject main_panel = Kit.Panel("main_menu_panel", canvas, true);
		GameObject languages = Kit.Panel("languages_panel", canvas);
		GameObject settings = Kit.Panel("setting_menu_panel", canvas);
		GameObject missions = Kit.Panel("mission_selection_panel", canvas);
		GameObject levels = Kit.Panel("level_selection_panel", canvas);
		GameObject weapons = Kit.Panel("weapon_selection_panel", canvas);
		GameObject upgrade = Kit.Panel("weapon_upgrade_panel", canvas);
		GameObject store = Kit.Panel("store_panel", canvas, false, "store");
		GameObject nec = Kit.Panel("nec_panel", canvas, false, "nec");
		GameObject rate = Kit.Panel("rate_us_panel", canvas);
		GameObject want_to_rate = Kit.Panel("want_to_rate_panel", canvas);
		GameObject loading = Kit.Panel("loading_panel", canvas);
		GameObject tutorials = Kit.Panel("tutorials", canvas, false, "tut_manager_for_main_menu");

		menu.main_menu_panel = main_panel;
		menu.languages_panel = languages;
		menu.setting_menu_panel = settings;
		menu.mission_selection_panel = missions;
		menu.level_selection_panel = levels;
		menu.Weapon_Selection = weapons;
		menu.Weapon_Upgarde = upgrade;
		menu.store_panel = store;
		// One store panel object fills all three store fields, so every store path in main_menu_1
		// opens the same panel.
		menu.store_panel_play = store;
		menu.stor_panel = store;
		menu.nec_panel = nec;
		menu.rate_us_panel = rate;
		menu.want_to_rate = want_to_rate;
		menu.loading_panel = loading;
		menu.tutorials = tutorials;

		// ---- main menu ----
		Transform m = main_panel.transform;
		main_panel.AddComponent<main_menu_idle>();
		Image title = Kit.Image("title", m);
		Fade(title.gameObject.AddComponent<curve_fadeout_image>());
		GameObject menu_animation = Kit.Image("menu_animation", m).gameObject;
		// A one-element array holding only the menu animation image.
		menu.anim = new[] { menu_animation };
		Coins("coins", m);
		Kit.Button("play", m, () => menu.play_btn_presssed());
		Kit.Button("settings", m, () => menu.setting_btn_pressed());
		Kit.Button("weapons", m, () => menu.weapon_seleciton_pressed());
		Kit.Button("store", m, () => menu.open_store_panel());
		Kit.Button("buy_coins", m, () => menu.open_nec_panel());
		Kit.Button("exit", m, () => menu.exit());
		Kit.Button("exit_ask", m, () => menu.exit_rate());
		Button rate_us = Kit.Button("rate_us", m, () => menu.rate_us_btn_pressed());
		Kit.Text("rate_us_label", rate_us.transform, "RATE US");
		rate_us.gameObject.AddComponent<rate_us_check>();
		Kit.Button("more_games", m, () => menu.more_game_pressed()).gameObject.AddComponent<can_enable>();
		open_adv_games other_games = Kit.Add<open_adv_games>("other_games", m);
		// This button calls open_link on the open_adv_games component of its parent object,
		// passing a fixed identifier string.
		Kit.Button("other_game", other_games.transform, () => other_games.open_link("com.example.othergame"))
			.gameObject.AddComponent<can_enable>();
		Kit.Button("share", m, () => menu.share_game());
		// Each remove-ads button in the scene (here, in settings and in the coin packs) gets a
		// can_enable with is_remove_button set.
		Kit.Button("remove_ads", m, () => menu.remove_ads()).gameObject.AddComponent<can_enable>().is_remove_button = true;
		SponsoredGame(m);

		// ---- languages ----
		string[] names = { "English", "Espanol", "Francais", "Portugues", "Russkiy", "Arabic" };
		for (int i = 0; i < names.Length; i++)
		{
			// The loop index is copied into a fresh local so each lambda captures its own value.
			// If the lambdas captured i directly, every button would see i's final value of 6.
			// With the copy, lang_2 calls language_selection_panel(2), which is "Francais" in
			// names.
			int lang = i;
			Kit.Text("label", Kit.Button("lang_" + i, languages.transform, () => menu.language_selection_panel(lang)).transform, names[i]);
		}

		// ---- settings ----
		Transform s = settings.transform;
		Button music = SoundButton("music", s, true);
		// The lambda reads the local music variable when clicked, and by then it is already
		// assigned, so the button passes its own GameObject.
		music.onClick.AddPersistentListener(() => menu.music_clicked(music.gameObject));
		Button sound = SoundButton("sound", s, false);
		sound.onClick.AddPersistentListener(() => menu.sound_clicked(sound.gameObject));
		Slider slider = Kit.Add<Slider>("sensitivity", s);
		sensitivity_value sensitivity = slider.gameObject.AddComponent<sensitivity_value>();
		// sen_slider must be set before any value change, because the listener below takes no
		// arguments and on_slider_change has only this field to reach the slider.
		sensitivity.sen_slider = slider;
		slider.onValueChanged.AddPersistentListener(() => sensitivity.on_slider_change());
		can_enable language_button = Kit.Button("language", s, () => menu.language_change()).gameObject.AddComponent<can_enable>();
		language_button.is_language_changer_button = true;
		// This settings button sets two flags on its can_enable: is_language_changer_button and
		// can_show_without_date.
		language_button.can_show_without_date = true;
		Kit.Button("privacy", s, () => menu.privacy_btn());
		Kit.Button("more_games_1", s, () => menu.open_more_games1()).gameObject.AddComponent<can_enable>();
		Kit.Button("settings_remove_ads", s, () => menu.remove_ads()).gameObject.AddComponent<can_enable>().is_remove_button = true;
		Kit.Button("settings_back", s, () => menu.back_of_setting_pressed());

		// ---- missions ----
		mission_sel_locking mission_locking = missions.AddComponent<mission_sel_locking>();
		// Three missions, stored 0-based: mission_1 is at index 0 and its button calls
		// mission_btn_pressed(0).
		mission_locking.mission_locked = new GameObject[3];
		mission_locking.mission_unlocked = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			int mission = i;
			mission_locking.mission_unlocked[i] = Kit.Button("mission_" + (i + 1), missions.transform, () => menu.mission_btn_pressed(mission)).gameObject;
			mission_locking.mission_locked[i] = Kit.Image("mission_locked_" + (i + 1), missions.transform).gameObject;
		}
		Kit.Button("missions_back", missions.transform, () => menu.back_of_mission_pressed());

		// ---- levels: buttons 1..Levels (element 0 of the arrays is unused) ----
		Transform l = levels.transform;
		level_selection_locking level_locking = levels.AddComponent<level_selection_locking>();
		// Both arrays have Levels + 1 entries, so level i is stored at index i and index 0 stays
		// null.
		level_locking.unlocked_levels = new GameObject[Levels + 1];
		level_locking.locked_levels = new GameObject[Levels + 1];
		levelSelection_Scroll scroll = levels.AddComponent<levelSelection_Scroll>();
		GameObject center = Kit.Obj("scroll_center", l);
		// The colliders take a button's size (160 x 80, buttons 200 apart), as in the scene.
		Vector2 button_size = new Vector2(160f, 80f);
		// The center collider has the same 160 x 80 size as each level button's collider.
		scroll.mid_coll = center.AddComponent<BoxCollider2D>();
		((BoxCollider2D)scroll.mid_coll).size = button_size;
		scroll.center = center.AddComponent<RectTransform>();
		GameObject content = Kit.Obj("level_buttons", l);
		scroll.panel = content.AddComponent<RectTransform>();
		// The scroll gets the same array object as level_locking, not a copy, so the entries the
		// loop fills in are seen by both components.
		scroll.unlocked = level_locking.unlocked_levels;
		// Unlike the locking arrays, bttn is 0-based with exactly Levels entries: level i goes to
		// bttn[i - 1].
		scroll.bttn = new Button[Levels];
		for (int i = 1; i <= Levels; i++)
		{
			int level = i;
			Button b = Kit.Button("level_" + i, content.transform, () => menu.level_btn_pressed(level));
			// Buttons sit in one row, 200 apart: level 1 is at x = 0, level 2 at 200, and level 30
			// at 5800.
			b.gameObject.AddComponent<RectTransform>().anchoredPosition = new Vector2(200f * (i - 1), 0f);
			b.gameObject.AddComponent<Animation>().enabled = false;
			b.gameObject.AddComponent<BoxCollider2D>().size = button_size;
			b.gameObject.AddComponent<Rigidbody2D>();
			scroll.bttn[i - 1] = b;
			level_locking.unlocked_levels[i] = b.gameObject;
			// The locked image of a level uses the same position as its button, so it lies on top
			// of it.
			GameObject locked = Kit.Image("locked_" + i, content.transform).gameObject;
			locked.AddComponent<RectTransform>().anchoredPosition = new Vector2(200f * (i - 1), 0f);
			level_locking.locked_levels[i] = locked;
		}
		Coins("level_coins", l);
		// Two inspector calls of GameObject.SetActive, as a button can make without a script.
		Kit.Button("missions", l, () => { levels.SetActive(false); missions.SetActive(true); });
		Kit.Button("level_store", l, () => menu.open_store_panel_play());
		Kit.Button("levels_back", l, () => menu.back_of_level_selection_pressed());

		// ---- loading ----
		loading_text loader = loading.AddComponent<loading_text>();
		// The label, percentage text and bar all become children of the loading panel.
		loader.loading_string = Kit.Text("loading_label", loading.transform, "LOADING...");
		loader.percentage_loaded = Kit.Text("loading_percent", loading.transform, "0%");
		loader.loading_bar = Kit.Image("loading_bar", loading.transform);
		// A Filled image starting at fillAmount 0 shows an empty bar until fillAmount is raised.
		loader.loading_bar.type = Image.Type.Filled;
		loader.loading_bar.fillAmount = 0f;

		// ---- weapons: guns 1..3 (slot 0 unused) ----
		Transform w = weapons.transform;
		weapon_selection weapon = weapons.AddComponent<weapon_selection>();
		// Prices are indexed by gun number. Element 0 is an empty placeholder, so the loop starts
		// at 1 and guns gets 4 slots with guns[0] left null.
		string[] prices = { "", "0", "10", "30" };
		weapon.guns = new GameObject[prices.Length];
		for (int i = 1; i < prices.Length; i++)
		{
			int gun_no = i;
			GameObject gun = Kit.Image("gun_" + i, w).gameObject;
			Text price = Kit.Text("price_gun_" + i, gun.transform, prices[i]);
			// buy_weapon receives the price Text of its own gun, and upgrade_weapon receives the
			// gun number (1, 2 or 3) through the per-iteration copy gun_no.
			Kit.Button("buy_gun_" + i, gun.transform, () => weapon.buy_weapon(price));
			Kit.Button("upgrade_gun_" + i, gun.transform, () => weapon.upgrade_weapon(gun_no));
			// All guns start hidden; the shown code never activates them, so doing that is left to
			// the weapon_selection component.
			gun.SetActive(false);
			weapon.guns[i] = gun;
		}
		Coins("weapon_coins", w);
		Kit.Button("next_weapon", w, () => weapon.next_weapon_btn_click());
		Kit.Button("prev_weapon", w, () => weapon.prev_weapon_btn_click());
		Kit.Button("play_weapon", w, () => weapon.next_pressed());
		Kit.Button("weapon_store", w, () => weapon.open_store());
		Kit.Button("weapon_back", w, () => weapon.back_pressed());
		weapon.banner_panel = main_panel;
		weapon.loading_panel = loading;
		weapon.not_enough_coinobj = nec;
		weapon.level_sel_panel = levels;
		weapon.store_panel = store;
		weapon.weapon_upgrade_panel = upgrade;

		Kit.Text("upgrade_label", upgrade.transform, "UPGRADE");
		Kit.Button("upgrade_close", upgrade.transform, () => upgrade.SetActive(false));

		// ---- item store: tab 0 medic kits, tab 1 air strikes ----
		Transform st = store.transform;
		store_selection shop = store.AddComponent<store_selection>();
		// Both arrays are set to empty, not left null.
		shop.price_buy_panels = new GameObject[0];
		shop.panels = new GameObject[0];
		// Tab indices line up across the arrays: index 0 is medic and index 1 is air strike, in
		// both button_medic_aistrike and panel_medic_airstirke, matching the arguments given to
		// button_item_clicked.
		shop.button_medic_aistrike = new[] { Kit.Image("medic_tab_selected", st).gameObject, Kit.Image("air_strike_tab_selected", st).gameObject };
		GameObject medic_panel = Kit.Image("medic_panel", st).gameObject;
		GameObject air_panel = Kit.Image("air_strike_panel", st).gameObject;
		shop.panel_medic_airstirke = new[] { medic_panel, air_panel };
		Kit.Button("medic_tab", st, () => shop.button_item_clicked(0));
		Kit.Button("air_strike_tab", st, () => shop.button_item_clicked(1));
		// Count, then price: this button is set up as 5 medic packs for a price of 20.
		StoreItem("buy_medic_1", medic_panel.transform, 1, 5, b => shop.buy_medic_pack(b));
		StoreItem("buy_medic_5", medic_panel.transform, 5, 20, b => shop.buy_medic_pack(b));
		StoreItem("buy_air_strike_1", air_panel.transform, 1, 10, b => shop.buy_air_strike_pack(b));
		StoreItem("buy_air_strike_3", air_panel.transform, 3, 25, b => shop.buy_air_strike_pack(b));
		Coins("store_coins", st);
		// These counters use show_values the same way Coins does, but with their own keys.
		Kit.Add<Text>("medic_count", st).gameObject.AddComponent<show_values>().key_name = "medic_pack_count";
		Kit.Add<Text>("air_strike_count", st).gameObject.AddComponent<show_values>().key_name = "air_strike_count";
		Kit.Button("store_more_coins", st, () => menu.open_nec_panel());
		Kit.Button("store_back", st, () => shop.back_pressed());
		shop.level_selection_panel = levels;
		shop.nec_panel = nec;
		shop.loading_panel = loading;

		// ---- coin packs (not enough coins) ----
		Transform n = nec.transform;
		nec_selection packs = nec.AddComponent<nec_selection>();
		Popup(nec.AddComponent<popup_scaling>());
		packs.main_menu_panel = main_panel;
		// The coin-pack arrays are parallel and indexed 0 to 5. Pack i + 1 shows coins_count[i]
		// and buy_prices[i], and calls buy[i]: for example, pack_1 pairs 500 coins with the first
		// price and buy_coins_pack_one.
		packs.coins_count = new[] { 500, 1200, 2500, 6000, 15000, 40000 };
		packs.buy_prices = new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$14.99", "$29.99" };
		packs.pack_coins_text_fields = new Text[6];
		packs.pack_price_text_fields = new Text[6];
		// The order of these method groups decides which purchase each pack button starts, so it
		// must follow the order of coins_count.
		System.Action[] buy = { packs.buy_coins_pack_one, packs.buy_coins_pack_two, packs.buy_coins_pack_three,
			packs.buy_coins_pack_fourth, packs.buy_coins_pack_fifth, packs.buy_coins_pack_sixth };
		for (int i = 0; i < 6; i++)
		{
			Button pack = Kit.Button("pack_" + (i + 1), n, buy[i]);
			// The coin and price Texts are created with no text; nec_selection receives both
			// through these arrays.
			packs.pack_coins_text_fields[i] = Kit.Text("pack_coins", pack.transform);
			packs.pack_price_text_fields[i] = Kit.Text("pack_price", pack.transform);
		}
		Coins("nec_coins", n);
		Kit.Button("nec_remove_ads", n, () => packs.remove_ads()).gameObject.AddComponent<can_enable>().is_remove_button = true;
		Kit.Button("nec_ok", n, () => packs.ok_pressed());

		// ---- rate us ----
		rate_us_panel rate_panel = rate.AddComponent<rate_us_panel>();
		Popup(rate.AddComponent<popup_scaling>());
		Kit.Text("rate_text", rate.transform, "Enjoying the game? Rate us!");
		Kit.Button("rate_now", rate.transform, () => rate_panel.rate_us_pressed());
		Kit.Button("rate_close", rate.transform, () => rate_panel.close_main_menu_pressed());
		Popup(want_to_rate.AddComponent<popup_scaling>());
		Kit.Text("want_to_rate_text", want_to_rate.transform, "Would you rate us?");
		// yes_or_no gets 1 from the yes button and 0 from the no button.
		Kit.Button("want_to_rate_yes", want_to_rate.transform, () => menu.yes_or_no(1));
		Kit.Button("want_to_rate_no", want_to_rate.transform, () => menu.yes_or_no(0));

		// ---- house ads ----
		loader.objs = Kit.HouseAds(canvas).Take(2).ToArray();

		// ---- main-menu tutorial: hints in step order ----
		Transform t = tutorials.transform;
		tut_manager_for_main_menu tut = tutorials.AddComponent<tut_manager_for_main_menu>();
		// Each hint is a panel with one line of text. The fields are filled in the order the
		// tutorial steps follow.
		tut.first_Screeen = Hint("tut_first_screen", t, "Welcome, soldier! Let us look around.");
		Kit.Button("tut_start", tut.first_Screeen.transform, () => tut.first_Screen_Clicked());
		tut.main_menu_tut_settings_btn = Hint("tut_settings_hint", t, "Tap SETTINGS");
		tut.setting_Sound_Btn = Hint("tut_sound_hint", t, "Tap SOUND to turn it on or off");
		// The hint's button first toggles sound exactly as the settings button does, then advances
		// the tutorial. It reuses the sound variable from the settings section, so it depends on
		// that button being built earlier.
		Kit.Button("tut_sound", tut.setting_Sound_Btn.transform, () => { menu.sound_clicked(sound.gameObject); tut.Setting_Sound_Clicked(); });
		tut.setting_back_btn = Hint("tut_settings_back_hint", t, "Tap BACK");
		tut.play_btn = Hint("tut_play_hint", t, "Tap PLAY");
		tut.level_selection_btn = Hint("tut_level_hint", t, "Pick a level");
		tut.weapon_Selection_panel = Hint("tut_next_weapon_hint", t, "Tap NEXT to see the next weapon");
		tut.weapon_upgrade_panel = Hint("tut_upgrade_weapon_hint", t, "Tap UPGRADE");
		tut.upgrade_btn = Hint("tut_upgrade_hint", t, "Upgrade your weapon");
		Kit.Button("tut_upgrade", tut.upgrade_btn.transform, () => tut.upgrade_btn_pressed());
		tut.not_enough_panel = Hint("tut_not_enough_hint", t, "Not enough coins: get more in the store");
		Kit.Button("tut_not_enough_ok", tut.not_enough_panel.transform, () => tut.not_enough_ok_pressed());
		tut.weapon_upgrade_back = Hint("tut_upgrade_back_hint", t, "Go back");
		// The upgrade panel is closed before the tutorial is told that back was pressed.
		Kit.Button("tut_upgrade_back", tut.weapon_upgrade_back.transform, () => { upgrade.SetActive(false); tut.upgrade_panel_back_pressed(); });
		tut.weapon_next_Btn = Hint("tut_play_weapon_hint", t, "Tap PLAY to start");
	}

	static GameObject Hint(string name, Transform parent, string text)
	{
		// The hint panel is returned so callers can add a button to it or store it in a tutorial
		// field.
		GameObject hint = Kit.Panel(name, parent);
		Kit.Text("hint_text", hint.transform, text);
		return hint;
	}

	static void Coins(string name, Transform parent)
	{
		// Every coin display is a Text with show_values bound to the "total_coins" key. Only the
		// object name differs between panels.
		Kit.Add<Text>(name, parent).gameObject.AddComponent<show_values>().key_name = "total_coins";
	}

	/// <summary>
	/// Two overloads because curve_fadeout and curve_fadeout_image are separate types. The image
	/// variant also gets an empty next_obj array.
	/// </summary>
	static void Fade(curve_fadeout fade) { fade.curve = Kit.Curve(); }

	static void Fade(curve_fadeout_image fade)
	{
		fade.curve = Kit.Curve();
		fade.next_obj = new GameObject[0];
	}

	static void Popup(popup_scaling popup)
	{
		// Each popup gets a new curve and an empty next_obj array, with scale factors going from
		// 0.5 up to 1.
		popup.curve = Kit.Curve();
		popup.next_obj = new GameObject[0];
		popup.initial_scale_factor = 0.5f;
		popup.final_scale_factor = 1f;
	}

	// Music or sound button: its sprite and on/off labels follow the saved choice.
	static Button SoundButton(string name, Transform parent, bool is_music)
	{
		// The button starts with the "_on" sprite. sprite_switch holds both sprites and both
		// labels, and isMusic tells it which setting it follows. For name "music" the labels read
		// "MUSIC ON" and "MUSIC OFF".
		Button button = Kit.Add<Button>(name, parent);
		button.gameObject.AddComponent<Image>().sprite = Kit.Sprite(name + "_on");
		sprite_switch look = button.gameObject.AddComponent<sprite_switch>();
		look.isMusic = is_music;
		look.image_1 = Kit.Sprite(name + "_on");
		look.image_2 = Kit.Sprite(name + "_off");
		look.text1 = Kit.Text(name + "_on", button.transform, name.ToUpper() + " ON").gameObject;
		look.text2 = Kit.Text(name + "_off", button.transform, name.ToUpper() + " OFF").gameObject;
		return button;
	}

	static void StoreItem(string name, Transform parent, int count, int price, System.Action<GameObject> buy)
	{
		// button is declared before the call so the lambda can refer to it. The lambda only runs
		// on a click, after the assignment, so buy then receives this button's own GameObject.
		Button button = null;
		button = Kit.Button(name, parent, () => buy(button.gameObject));
		// purchase_meta holds the item count, the coin price and an empty price Text for this
		// button.
		purchase_meta meta = button.gameObject.AddComponent<purchase_meta>();
		meta.number_of_items = count;
		meta.price = price;
		meta.text_label = Kit.Text("price", button.transform);
	}

	static void SponsoredGame(Transform parent)
	{
		// The ad's name, link and image arrays are parallel, with two entries each, so index i
		// describes the same game in all three.
		custom_ad_static ad = Kit.Add<custom_ad_static>("sponsored_game", parent);
		ad.icon = Kit.Image("sponsored_icon", ad.transform).gameObject;
		ad.game_name = Kit.Text("sponsored_name", ad.transform);
		ad.game_images = Kit.Sprites("sponsored", 2);
		ad.game_names = new[] { "Sky Defender", "Harbor Siege" };
		ad.games_links = new[] { "com.example.skydefender", "com.example.harborsiege" };
		// The two buttons call different methods of the ad: open_link and open_sponsored_link.
		Kit.Button("sponsored_open", ad.transform, () => ad.open_link());
		Kit.Button("sponsored_privacy", ad.transform, () => ad.open_sponsored_link());
	}
}
