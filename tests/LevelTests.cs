// The game-play jobs of scene 1, played by typed commands through the host; targets are put on the
// crosshair's ray where a test needs a sure hit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from a new Game, which resets the scripts' statics, the engine and PlayerPrefs.
/// The using statement disposes the Game even when an assertion throws, so the log handler and
/// GAME_HOSTS are put back before the next test.
/// </summary>
public class LevelTests
{
	// Launch, consent, menu, and level N as a player gets there; the level waits for `click start`.
	static Game Level(int level, Action prefs = null)
	{
		// The seed is set after the host has started but before any command runs, so the random
		// draws made by the commands that follow are the same on every run.
		var g = new Game();
		UnityEngine.Random.InitState(8);
		// PlayerPrefs is already empty at this point. Anything the test saves here is in place
		// before the menu and the level read it.
		prefs?.Invoke();
		// For level 1 the key is left unset, as on a new install; the win test expects a cleared
		// level 1 to raise it to 2.
		if (level > 1) PlayerPrefs.SetInt("levels_unlocked", level);
		// After consent, the screens that follow get 8 seconds of game time before the menu is
		// clicked.
		g.Run("click consent_yes", "wait 8");
		// Find gives null when there is no language button, so this step is skipped whenever the
		// language choice is not shown.
		if (Game.Find<Button>("lang_0") != null) g.Run("click lang_0");
		g.Run("click play", "click level_" + level, "wait 3");
		// Every level plays in the scene named 1. The level button only changes what is set up
		// inside that scene.
		Assert.Equal("1", SceneManager.GetActiveScene().name);
		return g;
	}

	/// <summary>
	/// Names must match exactly, so a clone has to be asked for with its "(Clone)" suffix, as
	/// air_strike_jet(Clone) is.
	/// </summary>
	static bool Shown(string name) { return UnityEngine.Object.FindObjectsOfType<GameObject>().Any(o => o.name == name); }
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	/// <summary>
	/// Health is read from the bar, where 1 is full. The recovery test shows each point of damage
	/// takes 0.01: 20 damage leaves 0.8.
	/// </summary>
	static float Health { get { return Game.Find<Image>("player_health").fillAmount; } }

	// Puts a target on the crosshair's ray, `distance` along it, with its point `height` above its
	// origin on the ray.
	static void OnRay(GameObject target, float distance, float height = 0.85f)
	{
		// The crosshair image's position is used as a screen point, so the ray follows the
		// crosshair wherever a drag has moved it.
		Ray ray = Camera.main.ScreenPointToRay(Game.Find<Image>("crosshair").transform.position);
		// The target is lowered by `height`, so the point that far above its origin lies on the
		// ray. Soldiers use the default; cover, barrels and sandbags pass 0, which puts their
		// origin on the ray.
		target.transform.position = ray.GetPoint(distance) - Vector3.up * height;
	}

	static T Private<T>(object o, string field)
	{
		// A private field declared on a base class is not found through the derived runtime type.
		// A wrong name makes GetField return null, and the test then throws
		// NullReferenceException.
		return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// Waits in steps until the condition holds or the bound passes.
	static bool WaitFor(Game g, Func<bool> condition, float bound)
	{
		// The condition is checked before every half-second step, so a bound of 15 allows at most
		// 30 waits. It is checked once more after the loop, so a condition that turns true on the
		// last step still counts.
		for (float t = 0; t < bound && !condition(); t += 0.5f) g.Run("wait 0.5");
		return condition();
	}

	[Fact]
	public void Level_set_up_places_the_player_and_enemies_and_waits_for_start()
	{
		using Game g = Level(1, () => PlayerPrefs.SetFloat("level_end_total_fps", 20f));

		// The object tagged env holds the start spots for this level; the player must be standing
		// exactly on player_start_pos.
		array_start_pos env = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
		Assert.Equal(env.player_start_pos.position, Player.transform.position);
		Assert.True(Tagged("enemy_boat").Length >= 2);
		Assert.True(Tagged("enemy_soldier").Length >= 2);
		// The level is set up but frozen until start is clicked.
		Assert.Equal(0f, Time.timeScale);
		Assert.StartsWith("sky_", RenderSettings.skybox.name);	// env_start_meta
		// "screen" prints the visible UI. The level number is shown, but the shoot button is not
		// offered yet.
		string waiting = g.Run("screen");
		Assert.Contains("level_number \"1\"", waiting);
		Assert.DoesNotContain("shoot [button]", waiting);
		string playing = g.Run("click start", "wait 1", "screen");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("start_panel"));
		Assert.Contains("shoot [button]", playing);
		// The average is the sum of the sampled rates divided by the number of samples.
		Assert.Equal(30.0, HUDFPS.frame_rates / HUDFPS.frame_counter, 1);	// HUDFPS at the host's 30 frames a second
		// The run counts as slow because 20 was saved in level_end_total_fps before the level
		// loaded. As a result clouds and background_heli are removed while far_battle stays.
		Assert.False(Shown("clouds"));	// level_optimizer after a slow run
		Assert.False(Shown("background_heli"));
		Assert.True(Shown("far_battle"));
	}

	[Fact]
	public void Drag_aims_and_firing_hits_what_the_crosshair_points_at_then_reloads()
	{
		using Game g = Level(1);
		g.Run("click start", "wait 1");
		Transform turret = Player.transform;
		Vector3 crosshair = Game.Find<Image>("crosshair").transform.position;
		// The aim is recorded before the drag so the test can show that dragging turns the turret
		// itself, not only the crosshair.
		Quaternion aim = turret.rotation;

		g.Run("drag 200 60", "wait 0.5");

		Assert.NotEqual(crosshair, Game.Find<Image>("crosshair").transform.position);
		Assert.NotEqual(aim, turret.rotation);
		// First throws if no soldier carries enemy_controller, so the level has to spawn at least
		// one.
		GameObject soldier = Tagged("enemy_soldier").First(s => s.GetComponent<enemy_controller>() != null);
		OnRay(soldier, 25);
		g.Run("wait 0.1");
		// The crosshair turns red while it points at an enemy and, after the kill, shows green.
		Assert.Equal(Color.red, Game.Find<Image>("crosshair").color);
		g.Run("key F", "wait 0.1");
		Assert.Equal("dead_soldier", soldier.tag);	// 150 at level 1
		Assert.Equal(1, GameManager.soldier_killed);
		Assert.Equal(Color.green, Game.Find<Image>("crosshair").color);

		// 100 shells at 0.12 s or more each take at least 12 s, so holding for 14 s empties the
		// magazine, and RELOADING shows in place of the shoot button.
		string empty = g.Run("hold shoot 14", "screen");	// 100 shells, one each 0.12 s or more

		Assert.Contains("RELOADING", empty);
		Assert.DoesNotContain("shoot [button]", empty);
		// Three seconds is enough for the reload; the magazine is back at 100.
		string reloaded = g.Run("wait 3", "screen");
		Assert.DoesNotContain("RELOADING", reloaded);
		Assert.Contains("shoot [button]", reloaded);
		Assert.Equal(100, Player.GetComponentInChildren<Crew_Turret_Controller>().AmmoIn);
	}

	[Fact]
	public void Waves_bring_boat_soldiers_to_the_shore_with_a_heli_and_a_humvee_and_their_fire_hurts()
	{
		using Game g = Level(3);
		// The air strike at the start removes the soldiers placed at level set-up, so after 6 s
		// only soldiers brought by boats are left.
		g.Run("click start", "click air_strike", "wait 6");
		Assert.Empty(Tagged("enemy_soldier").Where(s => !s.name.StartsWith("boat_soldier")));

		// Twenty more seconds give the boats time to land their soldiers.
		g.Run("wait 20");

		GameObject[] soldiers = Tagged("enemy_soldier");
		Assert.NotEmpty(soldiers);
		Transform[] attack = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>().attacking_pos;
		// A z below 40 puts a soldier on the shore rather than on a boat.
		Assert.All(soldiers, s => Assert.True(s.transform.position.z < 40f));	// off the boats, on the shore
		// At least one soldier must stand within 1 unit of an attacking slot from
		// position_distributor.
		Assert.Contains(soldiers, s => attack.Any(p => Vector3.Distance(p.position, s.transform.position) < 1f));
		// Single throws unless exactly one heli clone exists, and the same holds for the humvee.
		GameObject heli = Tagged("Enemy").Single(e => e.name == "heli(Clone)");
		GameObject humvee = Tagged("Enemy").Single(e => e.name == "humvee(Clone)");
		Assert.Contains(GameObject.FindGameObjectWithTag("heli_dest_pos").GetComponent<class_of_trans>().trasn,
			p => Vector3.Distance(p.position, heli.transform.position) < 3f);
		Assert.Contains(GameObject.FindGameObjectWithTag("humvee_end_pos").GetComponent<class_of_trans>().trasn,
			p => Vector3.Distance(p.position, humvee.transform.position) <= 15f);	// stops 5 to 14 short
		// Health is sampled before 10 s of enemy fire; both bullet and rocket sounds must appear
		// in the log.
		float health = Health;
		g.Run("wait 10");
		Assert.True(Health < health);
		Assert.True(g.Logged("sound: enemy_bullet"));
		Assert.True(g.Logged("sound: enemy_rocket"));
	}

	[Fact]
	public void Music_plays_and_turns_to_the_alarm_track_at_the_first_hit_unless_muted()
	{
		using (Game g = Level(1))
		{
			g.Run("click start", "wait 0.5");
			Assert.True(g.Logged("sound: ingame_music_0"));
			OnRay(Tagged("enemy_soldier").First(s => s.GetComponent<enemy_controller>() != null), 25);
			g.Run("wait 0.1", "key F", "wait 0.1");
			// Killing the first soldier switches the music to track 2.
			Assert.True(g.Logged("sound: ingame_music_2"));
		}
		using (var g = new Game())
		{
			// A new Game, with no seed set, that mutes music in settings before reaching level 1.
			g.Run("click consent_yes", "wait 8", "click lang_0", "click settings", "click music", "click settings_back", "click play", "click level_1", "wait 3", "click start", "wait 0.5");
			// The track change is sent directly to the music object, because a muted player must
			// ignore it as well.
			GameObject.FindGameObjectWithTag("ingame_music").SendMessage("change_music", 2);
			// Logged matches substrings, so this one check covers every ingame_music track.
			Assert.False(g.Logged("sound: ingame_music"));
			Assert.True(g.Logged("sound: kill_them_all"));	// other sounds still play
		}
	}

	[Fact]
	public void Armour_soaks_damage_and_the_health_bars_follow_player_base_and_soldier_damage()
	{
		using Game g = Level(1, () => { PlayerPrefs.SetInt("armour_selected", 0); PlayerPrefs.SetInt("shield_0", 2); });
		g.Run("click start", "wait 0.5");
		// Starting the level uses up one shield of the selected armour and clears the selection to
		// -1.
		Assert.Equal(1, PlayerPrefs.GetInt("shield_0"));
		Assert.Equal(-1, PlayerPrefs.GetInt("armour_selected"));

		// The first 90 leaves the count at -100 + 90 = -10, so the bar stays full.
		Player.SendMessage("make_damage", 90f);	// armour 0 starts the count at -100
		Assert.Equal(1f, Health);
		// -10 + 90 leaves 80 damage, a health of 0.2, before the soldiers' own shots are added.
		Player.SendMessage("make_damage", 90f);
		// 40 base damage leaves the base bar at 0.6, and 30 on the soldier leaves its bar at 0.7.
		// Both bars take 0.01 per point.
		Player.SendMessage("MakeBaseDamage", 40f);
		GameObject soldier = Tagged("enemy_soldier").First(s => s.GetComponent<enemy_damage>() != null);
		soldier.SendMessage("damage_is", 30f);
		g.Run("wait 0.1");

		Assert.InRange(Health, 0.01f, 0.2f);	// 80 and what the soldiers shot in between
		Assert.Equal(0.6f, Game.Find<Image>("base_health").fillAmount, 3);
		Assert.Equal(0.7f, soldier.GetComponentInChildren<health_bar_controller>().fg_object.transform.localScale.x, 3);
		// Another 60 brings the base damage to 100, and the level is lost within 2 s.
		Player.SendMessage("MakeBaseDamage", 60f);
		g.Run("wait 2");
		Assert.True(Shown("level_fail_panel"));
	}

	[Fact]
	public void Hit_under_12_in_the_recovery_window_is_ignored_but_12_counts()
	{
		using Game g = Level(1);
		g.Run("click start");
		// With the soldiers gone, only the damage sent by the test reaches the player.
		foreach (GameObject s in Tagged("enemy_soldier")) UnityEngine.Object.Destroy(s);
		g.Run("wait 0.1");

		Player.SendMessage("make_damage", 20f);
		// 20 takes the bar to 0.8; the 11 that follows falls inside the recovery window and is
		// dropped.
		Player.SendMessage("make_damage", 11f);	// in the 1.15 s window of level 1
		g.Run("wait 0.1");

		Assert.Equal(0.8f, Health, 3);
		// 12 is not under the limit, so it counts even inside the window: 0.8 - 0.12 = 0.68.
		Player.SendMessage("make_damage", 12f);
		g.Run("wait 0.1");
		Assert.Equal(0.68f, Health, 3);
		// 1.5 s is longer than the 1.15 s window, so the next 11 counts, 0.68 - 0.11 = 0.57, and
		// the bar already shows it with no wait.
		g.Run("wait 1.5");
		Player.SendMessage("make_damage", 11f);	// after the window
		Assert.Equal(0.57f, Health, 3);
	}

	[Fact]
	public void Medic_kit_heals_air_strike_clears_the_enemies_and_the_store_opens_when_none_are_left()
	{
		using Game g = Level(1);
		g.Run("click start");
		// 40 damage leaves the bar at 0.6; the medic kit fills it back to 1 and lowers the saved
		// kit count, which is then 1.
		Player.SendMessage("make_damage", 40f);

		string healed = g.Run("click medic_kit", "screen");

		Assert.Equal(1f, Health);
		Assert.Equal(1, PlayerPrefs.GetInt("medic_pack_count"));
		Assert.Contains("medic_kit_count \"1\"", healed);
		GameObject[] enemies = Tagged("enemy_soldier").Concat(Tagged("enemy_boat")).ToArray();
		g.Run("click air_strike");
		Assert.True(Shown("air_strike_jet(Clone)"));
		// One air strike is used, leaving none.
		Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));
		// A destroyed object compares equal to null, so an enemy counts as cleared if it was
		// destroyed or tagged dead_soldier.
		Assert.True(WaitFor(g, () => enemies.All(e => e == null || e.tag == "dead_soldier"), 5));
		// With no air strikes left, the button opens the store instead.
		Assert.Contains("store_panel", g.Run("click air_strike", "screen"));
	}

	[Fact]
	public void Shot_barrel_and_its_shell_blast_kill_soldiers_near_it_and_shot_cover_falls_apart()
	{
		using Game g = Level(1);
		g.Run("click start", "wait 0.5");
		GameObject cover = Game.Find<Transform>("cover_left").gameObject;
		cover_health pieces = cover.GetComponent<cover_health>();
		// The cover's origin is put on the ray 15 units out, and one shot breaks it.
		OnRay(cover, 15, 0);

		g.Run("key F", "wait 0.2");

		// The loose pieces stop being kinematic and fall, and the pieces that remain lose their
		// colliders. The falling pieces are destroyed within 3 s.
		Assert.All(pieces.destroyable_objs, p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
		Assert.All(pieces.remaing_objs, p => Assert.False(p.GetComponent<BoxCollider>().enabled));
		g.Run("wait 3");
		Assert.All(pieces.destroyable_objs, p => Assert.True(p == null));

		GameObject barrel = Game.Find<Transform>("barrel_0").gameObject;
		OnRay(barrel, 40, 0);
		// Sorting by name gives the same three soldiers on every run.
		GameObject[] soldiers = Tagged("enemy_soldier").OrderBy(s => s.name).ToArray();
		Assert.True(soldiers.Length >= 3);
		// The offsets give distances of 1, √32 ≈ 5.7 and 30 from the barrel: inside 2, inside 7,
		// and outside both rings.
		soldiers[0].transform.position = barrel.transform.position + new Vector3(1, 0, 0);
		soldiers[1].transform.position = barrel.transform.position + new Vector3(-4, 0, 4);
		soldiers[2].transform.position = barrel.transform.position + new Vector3(0, 0, 30);
		g.Run("key F", "wait 0.3");

		Assert.Equal("dead_soldier", soldiers[0].tag);	// 1000 within 2
		Assert.Equal(0.5f, soldiers[1].GetComponentInChildren<health_bar_controller>().fg_object.transform.localScale.x, 3);	// 50 within 7
		Assert.Equal(1f, soldiers[2].GetComponentInChildren<health_bar_controller>().fg_object.transform.localScale.x, 3);
		Assert.True(barrel == null);
		Assert.True(g.Logged("sound: barrel_blast"));
		// A shell bursting on a blocker: rocket_damage_controller's area damage.
		GameObject sandbags = Game.Find<Transform>("sandbags_0").gameObject;
		OnRay(sandbags, 40, 0);
		// The soldier and the boat are each √128 ≈ 11.3 from the sandbags, beyond the barrel's 7,
		// yet the shell's burst still kills the soldier and destroys the boat.
		soldiers[2].transform.position = sandbags.transform.position + new Vector3(8, 0, 8);
		GameObject boat = Tagged("enemy_boat")[0];
		boat.transform.position = sandbags.transform.position + new Vector3(-8, 0, 8);
		g.Run("wait 0.2", "key F", "wait 0.3");
		Assert.Equal("dead_soldier", soldiers[2].tag);
		Assert.True(boat == null);	// the outer ring hurts boats as it does soldiers
	}

	[Fact]
	public void Pause_resume_restart_and_home()
	{
		using Game g = Level(1);
		g.Run("click start", "wait 0.5");

		// Pausing shows an interstitial ad and freezes time.
		string paused = g.Run("click pause", "screen");

		Assert.Contains("pause_panel", paused);
		Assert.True(g.Logged("ads: interstitial"));
		// The close button's name carries a single digit, matched by the regex.
		Assert.Matches(@"interstitial_\d_close \[button\]", paused);
		Assert.Equal(0f, Time.timeScale);
		g.Run("click resume");
		Assert.Equal(1f, Time.timeScale);
		g.Run("click pause", "click restart", "wait 2");
		Assert.Equal("1", SceneManager.GetActiveScene().name);
		Assert.True(Shown("start_panel"));
		// After a restart and again after going home there is still exactly one ads_obj, so it is
		// not duplicated when scenes reload.
		Assert.Single(Tagged("ads_obj"));
		g.Run("click start", "click pause", "click home", "wait 2");
		Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
		// Going home from a paused level restores normal time.
		Assert.Equal(1f, Time.timeScale);
		Assert.Single(Tagged("ads_obj"));	// kept across scenes, one of it
	}

	[Fact]
	public void Clearing_the_level_wins_coins_unlocks_the_next_and_offers_rating_and_double_coins()
	{
		using Game g = Level(1, () => PlayerPrefs.SetInt("air_strike_count", 2));
		int coins = PlayerPrefs.GetInt("total_coins");
		g.Run("click start", "click air_strike");
		// The second strike is held back until boat soldiers have arrived, so it hits the later
		// wave as well.
		Assert.True(WaitFor(g, () => Tagged("enemy_soldier").Any(s => s.name == "boat_soldier(Clone)"), 15));
		g.Run("wait 2", "click air_strike");

		Assert.True(WaitFor(g, () => Shown("level_success_panel"), 15));

		// The coins won are read from the panel text, and the saved total must have grown by
		// exactly that amount.
		int won = int.Parse(Game.Find<Text>("success_coins").text);
		Assert.True(won > 0);
		Assert.Equal(coins + won, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.True(Shown("rate_check_panel"));
		Assert.True(g.Logged("sound: mission_accomplished"));
		// Accepting the rating prompt opens the store page and records rate_us_pressed.
		g.Run("click rate_check_yes", "click rate_us");
		Assert.True(g.Logged("open URL: https://play.google.com/store/apps/details?id=com.example.game"));
		Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
		Assert.False(Shown("rate_us_panel"));
		g.Run("click double_coins");
		// Doubling adds the won amount a second time, and the panel then shows twice the amount
		// won.
		Assert.Equal(coins + 2 * won, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal((2 * won).ToString(), Game.Find<Text>("doubled_coins").text);
		g.Run("click next_level", "wait 2");
		Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
		// Next level returns to the menu with level_no already moved on to 2.
		Assert.Equal(2, GameManager.level_no);
		g.Run("click level_2", "wait 3");
		// A new level starts its kill count at zero.
		Assert.Equal("0", Game.Find<Text>("enemies_killed").text);	// not the last level's kills
	}

	[Fact]
	public void Enemy_fire_kills_the_player_and_the_level_is_lost()
	{
		using Game g = Level(3);
		int coins = PlayerPrefs.GetInt("total_coins");
		g.Run("click start");

		// With nobody firing back, the enemies have up to 240 half-second steps to kill the
		// player.
		Assert.True(WaitFor(g, () => Shown("level_fail_panel"), 120));

		Assert.False(Shown("level_success_panel"));
		Assert.False(Shown("ingame_panel"));
		// Losing keeps the unlocked count and gives no coins.
		Assert.Equal(3, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.Equal(coins, PlayerPrefs.GetInt("total_coins"));	// no kills, no coins
		Assert.True(g.Logged("sound: mission_failed"));
		// The store opened from the fail panel returns to it when closed.
		g.Run("click fail_buy", "click store_back");
		Assert.True(Shown("fail_restart"));	// the store returns to the fail panel
	}

	[Fact]
	public void Win_needs_every_destroyed_count_at_its_level_maximum()
	{
		using Game g = Level(2);	// one humvee
		g.Run("click start", "click air_strike");
		// The waves must be over, with only the humvee left tagged Enemy.
		Assert.True(WaitFor(g, () => GameManager.waves_completed && Tagged("Enemy").Length == 1, 20));

		foreach (GameObject s in Tagged("enemy_soldier")) s.SendMessage("die_with_air_strike");
		foreach (GameObject b in Tagged("enemy_boat")) b.SendMessage("Do_Destroy");
		// The humvee is removed without counting as destroyed by the player, so clearing the field
		// alone must not win.
		UnityEngine.Object.Destroy(Tagged("Enemy")[0]);	// gone, not destroyed by the player
		g.Run("wait 2");

		Assert.Empty(Tagged("enemy_soldier"));
		Assert.Empty(Tagged("enemy_boat"));
		Assert.False(Shown("level_success_panel"));
		// Once the humvee count reaches its level maximum of one, the win follows within 1 s.
		GameManager.humvee_destroyed = 1;
		g.Run("wait 1");
		Assert.True(Shown("level_success_panel"));
	}

	[Fact]
	public void Coins_are_added_once_when_both_a_win_and_a_loss_report()
	{
		using Game g = Level(1);
		g.Run("click start");
		GameObject gui = GameObject.FindGameObjectWithTag("ingamegui");
		int coins = PlayerPrefs.GetInt("total_coins");

		// Both a win and a loss are reported, then a lethal hit is sent. Only the win should
		// count, and its coins must be added just once.
		gui.SendMessage("game_is_ended", true);
		gui.SendMessage("game_is_ended", false);
		Player.SendMessage("make_damage", 200f);
		g.Run("wait 2");

		int won = int.Parse(Game.Find<Text>("success_coins").text);
		Assert.Equal(coins + won, PlayerPrefs.GetInt("total_coins"));
		Assert.True(Shown("level_success_panel"));
		Assert.False(Shown("level_fail_panel"));
	}

	[Fact]
	public void In_game_tutorial_steps_and_voice_lines()
	{
		using Game g = Level(1);
		string[] clicks = { "tut_start", "tut_shoot", "tut_airstrike", "tut_medikit" };
		g.Run("click start");
		// The saved tutorial step is 1 when play starts, and each tutorial click moves it on by
		// one, up to 5.
		var steps = new List<int> { PlayerPrefs.GetInt("ingame_tut") };

		foreach (string c in clicks)
		{
			g.Run("click " + c);
			steps.Add(PlayerPrefs.GetInt("ingame_tut"));
		}

		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, steps);
		// After the last step the tutorial is over and the mouse look that aims the turret is
		// enabled again.
		Assert.False(ingame_tutorial.is_tutorial_running);
		Assert.True(Player.GetComponent<MouseLook>().enabled);
		// Aiming and waiting must produce both voice lines and the turret-turning sound.
		g.Run("drag 300 0", "wait 4");
		Assert.True(g.Logged("sound: kill_them_all"));
		Assert.True(g.Logged("sound: bg_voice"));
		Assert.True(g.Logged("sound: turret_turning"));
	}

	// Engine rule: a coroutine waiting scaled time does not finish while timeScale is 0.
	[Fact]
	public void Permit_to_fire_waits_while_paused()
	{
		using Game g = Level(1);
		InGameGUI gui = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();

		// With time frozen by pause, the 1 s wait does not advance the coroutine that allows
		// firing.
		g.Run("click start", "click pause", "wait 1");

		Assert.False(gui.can_fire);
		g.Run("click resume", "wait 0.5");
		Assert.True(gui.can_fire);
	}

	// The distributor never gives one slot to two soldiers, and a dead soldier frees its slot.
	[Fact]
	public void Spawned_soldiers_take_distinct_slots()
	{
		using Game g = Level(3);
		g.Run("click start", "click air_strike");
		// At least two boat soldiers must exist before their slots are checked 15 s later.
		Assert.True(WaitFor(g, () => Tagged("enemy_soldier").Count(s => s.name == "boat_soldier(Clone)") >= 2, 15));
		g.Run("wait 15");
		GameObject[] soldiers = Tagged("enemy_soldier");
		Assert.True(soldiers.Length >= 2);

		position_distributor distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
		bool[] locks = Private<bool[]>(distributor, "pos_free_lock_attacking");
		int[] slots = soldiers.Select(s => Private<int>(s.GetComponent<enemy_attacking_1>(), "mover_pos_number")).ToArray();
		// Each soldier's slot is locked, no slot is shared, and no lock is held without a soldier.
		Assert.All(slots, n => Assert.True(locks[n]));
		Assert.Equal(slots.Length, slots.Distinct().Count());
		Assert.Equal(slots.Length, locks.Count(l => l));
		// A killing hit frees the slot at once, with no wait, while the other soldier keeps his.
		soldiers[0].SendMessage("damage_is", 1000f);
		Assert.False(locks[slots[0]]);
		Assert.True(locks[slots[1]]);
	}

	// Boat arrival: every soldier aboard gets off, however many.
	[Fact]
	public void Boat_lets_every_soldier_off_at_the_shore()
	{
		using Game g = Level(1);
		g.Run("click start");
		GameObject boat = Tagged("enemy_boat")[0];
		// The crew are plain objects tagged as soldiers, each with a disabled GunScript.
		GameObject[] crew = Enumerable.Range(0, 3).Select(i => new GameObject("crew_" + i) { tag = "enemy_soldier" }).ToArray();
		foreach (GameObject c in crew)
		{
			c.AddComponent<ParagonAI.GunScript>().enabled = false;
			// The parent setter keeps each crew member's world position while putting him aboard.
			c.transform.parent = boat.transform;
		}

		// All three must be let off, each with its parent cleared and its gun enabled, within 40
		// s.
		Assert.True(WaitFor(g, () => crew.All(c => c.transform.parent == null), 40));
		Assert.All(crew, c => Assert.True(c.GetComponent<ParagonAI.GunScript>().enabled));
	}

	// Level start: every enemy prefab spawns, the spots reused when the environment has fewer.
	[Fact]
	public void Level_start_spawns_each_enemy_even_with_fewer_spots()
	{
		using Game g = Level(1);
		game_starter starter = Game.Find<game_starter>("game_starter");
		// Distinct makes sure an environment listed twice is trimmed only once, down to two enemy
		// spots.
		foreach (GameObject env in starter.env_array.Where(e => e != null).Distinct())
		{
			array_start_pos spots = env.GetComponent<array_start_pos>();
			spots.array_enemy_pos = spots.array_enemy_pos.Take(2).ToArray();
		}
		// Enemies are counted by clone name, one for each enemy prefab of the starter.
		Func<int> enemies = () => UnityEngine.Object.FindObjectsOfType<GameObject>().Count(o => starter.prefabs_enemy_objs.Any(p => o.name == p.name + "(Clone)"));
		int before = enemies();

		// The count is taken with no wait in between, so spawning must happen during Instantiate.
		// Three new enemies from two spots means a spot is used twice.
		UnityEngine.Object.Instantiate(starter.gameObject, Vector3.zero, Quaternion.identity);

		Assert.Equal(before + 3, enemies());
		Assert.False(g.Logged("Exception"));
	}

	[Fact]
	public void Spawner_makes_a_drone_at_a_drone_spawn_point()
	{
		using Game g = Level(1);
		enemy_spawner spawner = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
		// A bare object serves as the prefab, so its clone is named drone(Clone).
		spawner.drone_prefab = new GameObject("drone");

		spawner.make_drone();

		Transform[] points = GameObject.FindGameObjectWithTag("drone_spawn_pos").GetComponent<class_of_trans>().trasn;
		// The drone must sit exactly on one of the spawn points.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<GameObject>(), o => o.name == "drone(Clone)" && points.Any(p => p.position == o.transform.position));
	}

	// Voice lines: each plays its own clip once, and one waits its turn while the others are dropped.
	[Fact]
	public void Voice_lines_play_once_each_and_one_waits_its_turn()
	{
		using Game g = Level(1);
		interactive_sound_player voices = GameObject.FindGameObjectWithTag("interactive_sound").GetComponent<interactive_sound_player>();
		// Only log lines written after this index are checked.
		int start = g.log.Count;

		voices.play_under_heavyfire();
		voices.play_spotted_sound();
		voices.play_open_fire();
		voices.play_youare_notforjob();	// queued behind open_fire
		voices.play_wave_sound();	// dropped

		// Only the first three lines play at once, and the wave line never plays.
		Assert.Equal(new[] { "sound: under_heavy_fire", "sound: spotted", "sound: open_fire" }, g.log.Skip(start).Where(l => l.StartsWith("sound:")));
		// The queued line plays once time runs after start, and it plays exactly once.
		g.Run("click start", "wait 2");
		Assert.Single(g.log.Skip(start), l => l == "sound: you_are_not_for_the_job");
	}

	// The wandering soldier near the world's origin, with no firing spot yet, goes on wandering.
	[Fact]
	public void Wandering_soldier_at_the_origin_before_any_firing_spot_runs_on()
	{
		using Game g = Level(1);
		GameObject wanderer = Tagged("enemy_soldier").First(s => s.GetComponent<enemy_movement1>() != null);
		// At the origin, before any firing spot has been given, the soldier must keep moving
		// without throwing.
		wanderer.transform.position = Vector3.zero;

		g.Run("wait 0.5");

		Assert.False(g.Logged("NullReferenceException"));
	}

	// The house banner shown again on pause starts one rotation, not one more each time.
	[Fact]
	public void House_banner_starts_one_rotation_each_time_it_is_shown()
	{
		using Game g = Level(1);
		custom_banner_timer timer = Game.Find<custom_banner_timer>("custom_banner_timer");
		// Pausing shows the banner again, and counter is read at that moment.
		g.Run("click start", "click pause");	// hidden, then shown again
		int shown = Private<int>(timer, "counter");

		Assert.True(WaitFor(g, () => Private<int>(timer, "counter") != shown, 6));

		// The counter advances by exactly one step, so a single rotation is running.
		Assert.Equal(shown + 1, Private<int>(timer, "counter"));
	}

	// With one waypoint left the bird takes it again instead of looking for another for ever.
	[Fact]
	public void Bird_with_one_waypoint_keeps_it()
	{
		using Game g = Level(1);
		bird_movement_1 bird = UnityEngine.Object.FindObjectsOfType<bird_movement_1>()[0];
		Transform container = GameObject.FindGameObjectWithTag("bird_moving_container").transform;
		// Destroying from the last index down to 1 keeps only the first waypoint; the short wait
		// lets the deferred destroys take effect.
		for (int i = container.childCount - 1; i > 0; i--) UnityEngine.Object.Destroy(container.GetChild(i).gameObject);
		g.Run("wait 0.1");
		bird.get_trans_container();

		// next_pt runs on another thread, so a call that never returns fails the test after 5 s
		// instead of hanging it. Two calls show the single waypoint is taken again.
		Assert.True(System.Threading.Tasks.Task.Run(() => { bird.next_pt(); bird.next_pt(); }).Wait(5000));
	}
}
