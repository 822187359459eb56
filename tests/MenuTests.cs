// The menu jobs of the preloading and main_menu scenes, played by typed commands through the host.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test builds its own Game host, drives it with text commands through Run, and checks the
/// results in PlayerPrefs, the active scene, the text returned by "screen" and the entries in
/// g.log.
/// </summary>
public class MenuTests
{
	// Launch, consent, and load the menu; pick English on the first-launch language panel unless the
	// test picks.
	static Game MainMenu(bool pick_english = true)
	{
		// The which_country check runs before any click, so it reads the value the fresh launch
		// starts with; "wait 7" matches the 3 plus 4 seconds the consent test needs to reach
		// main_menu.
		var g = new Game();
		Assert.Equal("Germany", PlayerPrefs.GetString("which_country"));
		g.Run("click consent_yes", "wait 7");
		Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
		if (pick_english) g.Run("click lang_0");
		return g;
	}

	/// <summary>
	/// An object counts as shown when any object found carries exactly that name; locked and
	/// unlocked variants use different names, so their presence tells the two states apart.
	/// </summary>
	static bool Shown(string name) { return UnityEngine.Object.FindObjectsOfType<GameObject>().Any(o => o.name == name); }

	[Fact]
	public void Consent_starts_the_fake_loading_bar_then_the_main_menu()
	{
		using var g = new Game();
		Assert.Contains("consent_yes [button]", g.Run("screen"));

		// Run takes several commands in order and returns their output, so this screen is captured
		// three seconds after consent, while the preloading scene is still running.
		string loading = g.Run("click consent_yes", "wait 3", "screen");

		Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
		Assert.Contains("scene preloading", loading);
		Assert.Contains("loading_bar fill 0.5", loading);
		// Four more seconds, seven in all, brings the main menu with its first-launch language
		// panel.
		string menu = g.Run("wait 4", "screen");
		Assert.Contains("scene main_menu", menu);
		Assert.Contains("languages_panel", menu);
		// The second host gets a setup action that saves 500 coins before launch.
		using var again = new Game(_ => PlayerPrefs.SetInt("total_coins", 500));
		again.Run("click consent_yes", "wait 7");
		Assert.Equal(500, PlayerPrefs.GetInt("total_coins"));	// a new launch keeps what was saved
	}

	[Fact]
	public void Arabic_language_choice_shows_shaped_texts()
	{
		using Game g = MainMenu(false);

		// Index 5 is stored as language_selected, and the menu labels are redrawn in that
		// language.
		g.Run("click lang_5");

		Assert.Equal(5, PlayerPrefs.GetInt("language_selected"));
		string label = Game.Find<Text>("rate_us_label").text;
		Assert.NotEqual("RATE US", label);
		Assert.All(label, c => Assert.InRange(c, '\uFE70', '\uFEFF'));	// Arabic presentation forms
		// A second manager is added and given a frame to run.
		new GameObject("second_language_manager").AddComponent<Language_Changer_Manager>();
		g.Run("wait 0.1");
		Assert.True(Language_Changer_Manager.Instance != null);	// the kept one, not the destroyed copy
	}

	[Fact]
	public void Music_and_sound_toggles_mute_and_the_slider_sets_sensitivity()
	{
		using Game g = MainMenu();
		g.Run("click settings");
		Assert.True(g.Logged("sound: click"));
		Slider slider = Game.Find<Slider>("sensitivity");
		Assert.Equal(0.25f, slider.value);	// sen_value 0.5 shown halved

		// Turning each toggle off saves "yes" under Music and Sound, and the labels switch to
		// their OFF text.
		string screen = g.Run("click music", "click sound", "screen");

		Assert.Equal("yes", PlayerPrefs.GetString("Music"));
		Assert.Equal("yes", PlayerPrefs.GetString("Sound"));
		Assert.Contains("music_off \"MUSIC OFF\"", screen);
		Assert.Contains("sound_off \"SOUND OFF\"", screen);
		// The sound entries are counted before the back click, so equal counts afterwards show
		// that no click sound played once sound was off.
		int sounds = g.log.Count(l => l.StartsWith("sound:"));
		g.Run("click settings_back");
		Assert.Equal(sounds, g.log.Count(l => l.StartsWith("sound:")));
		// The slider shows half the saved value, so 0.8 on the slider saves 1.6.
		g.Run("click settings", "slide sensitivity 0.8");
		Assert.Equal(1.6f, PlayerPrefs.GetFloat("sen_value"), 3);
		Assert.Equal(1.6f, MouseLook.sensitivity, 3);	// the aim follows
		// Doubling 0.01 would give 0.02, but the saved value stops at 0.1.
		g.Run("slide sensitivity 0.01");
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("sen_value"), 3);	// clamped
	}

	[Fact]
	public void Level_buttons_follow_levels_unlocked_and_a_level_loads_scene_1()
	{
		using Game g = MainMenu();
		// This is set after the menu loads but before play opens the level list, so the list is
		// built for three unlocked levels.
		PlayerPrefs.SetInt("levels_unlocked", 3);

		g.Run("click play");

		Assert.True(Shown("level_3"));
		Assert.False(Shown("level_4"));
		Assert.True(Shown("locked_4"));
		g.Run("wait 2");
		float stopped = Game.Find<RectTransform>("level_buttons").anchoredPosition.x;
		Assert.InRange(stopped, -400f, -200f);	// level_3 (at 400) on the centre
		g.Run("wait 1");
		// An unchanged position one second later shows that the snap has finished moving.
		Assert.Equal(stopped, Game.Find<RectTransform>("level_buttons").anchoredPosition.x);
		// Dragging 9000 to the left overshoots the strip, which springs back to about -5800.
		g.Run("drag -9000 0", "wait 2");
		Assert.InRange(Game.Find<RectTransform>("level_buttons").anchoredPosition.x, -5801f, -5799f);	// pulled back to the last
		// The chosen level number is carried into scene "1" as GameManager.level_no.
		g.Run("click level_3", "wait 2");
		Assert.Equal("1", SceneManager.GetActiveScene().name);
		Assert.Equal(3, GameManager.level_no);
	}

	[Fact]
	public void Missions_unlock_every_30_levels()
	{
		using Game g = MainMenu();
		PlayerPrefs.SetInt("levels_unlocked", 30);

		g.Run("click play", "click missions");

		// With 30 levels cleared, mission 2 opens and mission 3 stays locked.
		Assert.True(Shown("mission_2"));
		Assert.True(Shown("mission_locked_3"));
		g.Run("click mission_2");
		// mission_no is zero-based, so mission_2 stores 1.
		Assert.Equal(1, main_menu_1.mission_no);
		Assert.True(Shown("locked_1"));	// none of mission 2's levels cleared yet
		Assert.False(Shown("level_1"));
		// With 33 unlocked, levels 31 to 33 fall in mission 2, so its third button is the newest
		// and animated.
		PlayerPrefs.SetInt("levels_unlocked", 33);
		g.Run("click missions", "click mission_2");
		Assert.True(Game.Find<Animation>("level_3").enabled);	// the newest level stands out
	}

	[Fact]
	public void Weapon_is_bought_with_enough_coins_and_refused_with_too_few()
	{
		using Game g = MainMenu();
		// With a stored weapon index outside the list, the weapons panel falls back to gun_1.
		PlayerPrefs.SetInt("current_weapon", 4);	// a gun the list no longer has
		g.Run("click weapons");
		Assert.True(Shown("gun_1"));
		g.Run("click next_weapon");

		g.Run("click buy_gun_2");	// price 10, coins 10

		// The purchase spends all coins and equips gun 2 at once.
		Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("current_weapon"));
		// Gun 3 costs 30 against 0 coins, so the refusal panel shows and neither coins nor the
		// equipped weapon change.
		string refused = g.Run("click next_weapon", "click buy_gun_3", "screen");	// price 30
		Assert.Contains("nec_panel", refused);
		Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("current_weapon"));
	}

	[Fact]
	public void Store_sells_medic_kits_and_air_strikes_for_coins()
	{
		using Game g = MainMenu();
		g.Run("click store", "click medic_tab");

		string bought = g.Run("click buy_medic_1", "screen");	// 1 kit for 5 of 10 coins

		Assert.Equal(5, PlayerPrefs.GetInt("total_coins"));
		// A count of 3 after one kit means the stock started at 2.
		Assert.Equal(3, PlayerPrefs.GetInt("medic_pack_count"));
		Assert.Contains("medic_count \"3\"", bought);
		// With 5 coins left, the 10-coin air strike is refused and its count stays at 1.
		string refused = g.Run("click air_strike_tab", "click buy_air_strike_1", "screen");	// costs 10
		Assert.Contains("nec_panel", refused);
		Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
		Assert.Equal(5, PlayerPrefs.GetInt("total_coins"));
	}

	[Fact]
	public void Tutorial_steps_advance_main_menu_tut()
	{
		using Game g = MainMenu();
		string[] clicks = { "tut_start", "settings", "tut_sound", "settings_back", "play", "levels_back", "weapons",
			"next_weapon", "upgrade_gun_2", "tut_upgrade", "tut_not_enough_ok", "tut_upgrade_back", "play_weapon" };
		// The starting step is recorded first, so each later entry is the step after one click.
		var steps = new System.Collections.Generic.List<int> { PlayerPrefs.GetInt("main_menu_tut") };

		foreach (string c in clicks)
		{
			g.Run("click " + c);
			steps.Add(PlayerPrefs.GetInt("main_menu_tut"));
		}

		// Most clicks advance one step; levels_back and weapons leave it at 6, and next_weapon
		// jumps from 6 to 8.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 6, 6, 8, 9, 10, 11, 12, 13 }, steps);
		Assert.False(tut_manager_for_main_menu.is_tut_running);
	}

	[Fact]
	public void Exit_asks_for_a_rating_first_then_quits()
	{
		using Game g = MainMenu();

		// The first exit opens the rating request instead of quitting; rate_now opens the store
		// page and records rate_us_pressed.
		g.Run("click exit", "click rate_now");

		Assert.True(g.Logged("open URL: https://play.google.com/store/apps/details?id=com.example.game"));
		Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
		Assert.False(g.Logged("application quit"));
		// Once rate_us_pressed is set, exit quits directly.
		g.Run("click exit");
		Assert.True(g.Logged("application quit"));
	}

	[Fact]
	public void Exit_question_leads_to_the_rate_panel_or_quits()
	{
		using (Game g = MainMenu())
		{
			g.Run("click exit_ask");
			Assert.True(Shown("want_to_rate_panel"));
			g.Run("click want_to_rate_yes");
			Assert.True(Shown("rate_us_panel"));
			Assert.Equal(1, PlayerPrefs.GetInt("yes_no_rate_us"));
		}
		// A fresh host is needed because the first branch has already set yes_no_rate_us.
		using (Game g = MainMenu())
		{
			g.Run("click exit_ask", "click want_to_rate_no");
			Assert.True(g.Logged("application quit"));
		}
	}

	[Fact]
	public void Link_buttons_open_their_pages()
	{
		using Game g = MainMenu();

		g.Run("click more_games", "click other_game", "click share", "click settings", "click privacy");

		Assert.True(g.Logged("open URL: https://play.google.com/store/apps/developer?id=Example+Studio"));
		Assert.True(g.Logged("open URL: https://play.google.com/store/apps/details?id=com.example.othergame"));
		Assert.True(g.Logged("share: "));
		Assert.True(g.Logged("open URL: https://studio.example/privacy-policy/"));
	}

	[Fact]
	public void Coin_pack_adds_its_coins_only_when_paid()
	{
		using Game g = MainMenu();
		// Billing refuses by default, so pack_2 leaves the starting 10 coins untouched.
		g.Run("click buy_coins");

		g.Run("click pack_2");

		Assert.True(g.Logged("billing: cash_pack_2 refused"));
		Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
		Billing.answer_paid_for_tests(true);
		// Once paid, pack_2 adds 1200 coins, 10 plus 1200 giving 1210, and the coin label updates
		// too.
		string paid = g.Run("click pack_2", "screen");
		Assert.Equal(1210, PlayerPrefs.GetInt("total_coins"));
		Assert.Contains("nec_coins \"1210\"", paid);
	}

	[Fact]
	public void Remove_ads_when_paid_hides_the_remove_ads_buttons_and_stops_ads()
	{
		using Game g = MainMenu();
		// Billing is set to pay before the click, so the remove-ads purchase succeeds.
		Billing.answer_paid_for_tests(true);

		g.Run("click remove_ads");

		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Assert.False(Shown("remove_ads"));
		// The ad request is sent straight to the ads object to show that the RemoveAds flag blocks
		// the interstitial.
		GameObject.FindGameObjectWithTag("ads_obj").SendMessage("start_ad");
		Assert.False(g.Logged("ads: interstitial"));
		Assert.True(g.Logged("ads: hide banner"));	// the banner that showed
		// Only log entries written after this point are checked.
		int removed = g.log.Count;
		// Playing a level and pausing passes through the points where banners or interstitials
		// would otherwise show.
		g.Run("click play", "click level_1", "wait 3", "click start", "wait 2", "click pause");
		Assert.True(Shown("pause_panel"));
		Assert.DoesNotContain(g.log.Skip(removed), l => l.StartsWith("ads: banner") || l.StartsWith("ads: interstitial"));
	}

	// A popup timed to its sound spawns its effect partway, then shows what follows; muted, it
	// still pops.
	[Fact]
	public void Sound_timed_popup_spawns_its_effect_then_shows_what_follows_even_muted()
	{
		using Game g = MainMenu();
		// The same popup is built twice, once with sound on and once muted.
		foreach (bool muted in new[] { false, true })
		{
			GameManager1.isSoundMute = muted;
			GameObject pop = new GameObject("pop"), next = new GameObject("pop_next");
			pop.AddComponent<AudioSource>();
			popup_scaling popup = pop.AddComponent<popup_scaling>();
			popup.curve = Kit.Curve();
			popup.next_obj = new[] { next };
			popup.is_sound_depended = true;
			popup.hit_sound = new AudioClip("pop_sound", 1f);
			popup.sound_end_effect = new GameObject("pop_effect");
			popup.initial_scale_factor = 0.5f;
			popup.final_scale_factor = 1f;

			// Spawned effects are counted by their clone name, so the count rises by one only when
			// the effect appears.
			Func<int> effects = () => UnityEngine.Object.FindObjectsOfType<GameObject>().Count(o => o.name == "pop_effect(Clone)");
			int before = effects();

			// After two seconds the popup has scaled from 0.5 up to its final factor and activated
			// next_obj, while the effect spawns only when sound is on.
			g.Run("wait 2");

			Assert.True(next.activeSelf);
			Assert.Equal(1f, pop.transform.localScale.x, 2);
			Assert.Equal(before + (muted ? 0 : 1), effects());
		}
	}
}
