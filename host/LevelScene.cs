// The `1` scene: the level played (GameManager.level_no picks which). The player's crewed flak gun
// on a tower by the shore, the HUD and its panels, the points enemies spawn at and move between,
// the sound objects, and the prefabs the scripts instantiate (environments, boats, soldiers,
// helicopters, humvees, projectiles, effects), with blank placeholder art.
// Layout: the player stands at (0, 6, 0) looking along +z; the shore with the soldiers' spots runs
// from z 20 to 40, the sea with the boats beyond it. Layer 9 (the player and the projectiles) is
// the one the gun's crosshair ray skips.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the level scene in code and wires the fields that the game's scripts
/// would otherwise get from the inspector. Build first creates the objects that will become
/// prefabs, then the level set-up and the spawner, the player's tower and gun, the managers, the
/// sound objects, the spawn and route points, the decoration and the HUD. Only after all of that
/// does it turn the prefab objects into prefabs. The static helpers that follow build the prefabs,
/// the HUD panels and the stores. Many scripts look one another up by tag, so the tags given here
/// (for example "enemy_spawner", "dest_pos" or "Player") are part of the wiring. Values that vary
/// per level come from formulas evaluated for each level by PerLevel.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Sized from the menu, so every level button has an environment and a value in every spawner
	/// array.
	/// </summary>
	public const int Levels = MainMenuScene.Levels;	// the level buttons of the menu
	/// <summary>
	/// Layer 9 is given to the player and to every projectile built here.
	/// </summary>
	const int IgnoreRaycast = 9;

	public static void Build()
	{
		// A named material with no content, set as the scene's starting skybox before
		// env_start_meta picks from its own list.
		RenderSettings.skybox = new Material { name = "skybox_material" };

		// ---- prefabs ----
		GameObject explosion = Effect("explosion", 2f);
		// The prefab objects are created first because scene objects and other prefabs are wired
		// to them below; they only become prefabs at the end of Build.
		GameObject small_explosion = Effect("small_explosion", 1f);
		GameObject blood = Effect("blood", 1f);
		GameObject enemy_bullet = EnemyBullet("enemy_bullet", false, 2f);
		// The same mover is used for both: a rocket is flagged as such and does 10 damage, against
		// 2 for a bullet.
		GameObject enemy_rocket = EnemyBullet("enemy_rocket", true, 10f);
		// The boat's rocket shows small_explosion where it hits.
		GameObject boat_rocket = BoatRocket(small_explosion);
		GameObject body_parts = BodyParts();
		GameObject soldier = Soldier(enemy_bullet, blood, explosion, false);
		// The only difference between the two is the paratrooper flag, which adds a parachute and
		// the drop.
		GameObject paratrooper = Soldier(enemy_bullet, blood, explosion, true);
		GameObject wandering_soldier = AnimatedSoldier("wandering_soldier", false, enemy_bullet, blood, explosion, body_parts);
		GameObject boat_soldier = AnimatedSoldier("boat_soldier", true, enemy_bullet, blood, explosion, body_parts);
		GameObject boat = Boat(boat_rocket, explosion);
		GameObject heli = Heli(enemy_bullet, enemy_rocket, explosion);
		GameObject humvee = Humvee(enemy_bullet, explosion);
		GameObject player_bullet = PlayerBullet(explosion, small_explosion);
		GameObject jet = Jet();
		// The two environments alternate across the levels: the harbour, then the warzone with its
		// tank wreck.
		GameObject[] environments = { Environment("env_harbour", false, explosion, small_explosion), Environment("env_warzone", true, explosion, small_explosion) };
		// A short-lived effect, 0.5 s, given to player_damage_controller further down.
		GameObject glow = Effect("damage_glow", 0.5f);

		// ---- the level set-up and the enemy spawner (first, so game_starter's Awake settles
		// GameManager.level_no before GameManager's Awake reads the spawner's arrays with it) ----
		game_starter starter = Kit.Add<game_starter>("game_starter");
		starter.boat_prefab = boat;
		// Indexes 0 to 2 are the enemies placed at the environment's three spots.
		starter.prefabs_enemy_objs = new[] { soldier, paratrooper, wandering_soldier };
		// Both arrays have Levels + 1 slots so that a level number from 1 to Levels can index them
		// directly, with slot 0 to spare. Because of i % 2, even indices get env_harbour and odd
		// ones env_warzone; level 5 gets env_warzone.
		starter.env_array = new GameObject[Levels + 1];
		starter.env_array_pos = new Transform[Levels + 1];
		// One shared object at the origin serves as the position of every level's environment.
		Transform env_pos = Kit.Obj("env_pos").transform;
		for (int i = 0; i <= Levels; i++)
		{
			starter.env_array[i] = environments[i % environments.Length];
			starter.env_array_pos[i] = env_pos;
		}

		enemy_spawner spawner = Kit.Add<enemy_spawner>("enemy_spawner", null, "enemy_spawner");
		spawner.boat_prefab = boat;
		spawner.enemy_soldier_prefab = boat_soldier;
		spawner.humvee_prefab = humvee;
		spawner.heli_prefab = heli;
		// Integer division steps the count up every six levels: level 1 gives 1, level 7 gives 2
		// and level 13 gives 3.
		spawner.number_of_waves = PerLevel(l => 1 + (l - 1) / 6);
		// Level 1 gives 3, level 3 gives 4 and level 6 gives 5.
		spawner.max_number_of_waves = PerLevel(l => 3 + l / 3);
		// No humvees on level 1; levels 2 to 11 get 1 and level 12 gets 2.
		spawner.number_of_humvees = PerLevel(l => l < 2 ? 0 : 1 + (l - 2) / 10);
		// No helicopters before level 3; levels 3 to 12 get 1 and level 13 gets 2.
		spawner.number_of_helis = PerLevel(l => l < 3 ? 0 : 1 + (l - 3) / 10);
		// Nothing starts the spawner's drones (invoke_drone has no caller), so no level may ask
		// for one.
		spawner.number_of_drone = PerLevel(l => 0);

		// ---- the player: tower, crewed flak gun, camera ----
		GameObject tower = Obj("tower", null, new Vector3(0, 2.25f, 0), "base");
		// The tower's centre is at y 2.25 and its box is 4.5 high, so it fills y 0 to 4.5 under
		// the player at y 6.
		Box(tower, Vector3.zero, new Vector3(6, 4.5f, 6), false);

		// Tagged "Player" and standing at the same spot as each environment's player_start_pos.
		GameObject player = Obj("Player", null, new Vector3(0, 6, 0), "Player");
		player.layer = IgnoreRaycast;
		// A centre of 1 and a height of 4 make the box span local y -1 to 3, or world y 5 to 9,
		// just above the tower.
		Box(player, new Vector3(0, 1, 0), new Vector3(5, 4, 5), false);
		MouseLook look = player.AddComponent<MouseLook>();
		// Pitch is kept within 30 degrees up or down; the yaw limits come from the environment's
		// rot_x_limits.
		look.minimumY = -30f;
		look.maximumY = 30f;
		Turret_Mouse_Look turret_look = player.AddComponent<Turret_Mouse_Look>();
		player.AddComponent<FPSInputController>();
		player_damage_controller damage = player.AddComponent<player_damage_controller>();

		// The camera made by PreloadingScene is moved under the player, one unit up (world y 7),
		// so it turns with the gun.
		GameObject camera = PreloadingScene.MainCamera();
		camera.transform.SetParent(player.transform, false);
		camera.transform.localPosition = new Vector3(0, 1, 0);
		// The shake component is present but disabled, so nothing shakes until a script turns it
		// on.
		camera.AddComponent<RFX4_CameraShake>().enabled = false;
		// One unit in front of the camera; damage glows are placed here.
		Transform glow_position = Obj("glow_position", camera.transform, new Vector3(0, 0, 1)).transform;

		// The gun hangs under the player, so the mouse-look scripts on the player turn it as well.
		GameObject flak = Obj("flak", player.transform, new Vector3(0, -0.5f, 0.5f));
		flak.AddComponent<AudioSource>();
		Crew_Turret_Controller crew = flak.AddComponent<Crew_Turret_Controller>();
		FlaK38_Gunner gunner = flak.AddComponent<FlaK38_Gunner>();
		gunner.gun = flak.transform;
		GermanFlaK38_Loader loader = flak.AddComponent<GermanFlaK38_Loader>();
		// The loader talks to the same Crew_Turret_Controller that the gunner serves.
		loader.turret_controller = crew;
		// The chain runs flak, barrel, missile_outer, muzzle_flash. Look_To_shoot_point turns the
		// barrel, and the shells start two units further out.
		GameObject barrel = Obj("barrel", flak.transform, new Vector3(0, 0.5f, 1));
		Look_To_shoot_point barrel_look = barrel.AddComponent<Look_To_shoot_point>();
		GameObject missile_outer = Obj("missile_outer", barrel.transform, new Vector3(0, 0, 2));
		GameObject muzzle = Obj("muzzle_flash", missile_outer.transform, Vector3.zero);
		ParticleSystem muzzle_particles = muzzle.AddComponent<ParticleSystem>();
		// The same transform serves as both the bullet origin and MissileOuter.
		crew.bullet_transform = missile_outer.transform;
		crew.MissileOuter = missile_outer.transform;
		crew.player_bullet = player_bullet;
		crew.myParticles = new[] { muzzle_particles };
		crew.muzzle = muzzle;
		// A 0.1 s clip played as the firing loop and a 0.3 s clip for the end of a burst.
		crew.fireLoop = Kit.Clip("flak_fire", 0.1f);
		crew.finishFiring = Kit.Clip("flak_stop", 0.3f);
		crew.myGunner = gunner;
		crew.myLoader = loader;
		// The gun reaches the main camera through this field.
		crew.NormalCamera = camera.GetComponent<Camera>();

		// ---- the game's own objects ----
		GameObject gui_obj = Kit.Obj("InGameGUI", null, "ingamegui");
		// GameManager, InGameGUI, store1 and Share sit on one object, which is tagged "ingamegui".
		GameManager manager = gui_obj.AddComponent<GameManager>();
		InGameGUI gui = gui_obj.AddComponent<InGameGUI>();
		gui_obj.AddComponent<store1>();
		gui_obj.AddComponent<Share>();

		GameObject items = Kit.Obj("store_item_controller", null, "store_item_controller");
		// The jet prefab is what an air strike flies.
		items.AddComponent<store_item_controller>().jet = jet;

		rocket_damage_controller rockets = Kit.Add<rocket_damage_controller>("rocket_damage_controller", null, "rocket_damage_controller");
		rockets.explosion = explosion;
		// Explosions take place between 6 and 15 units away.
		rockets.min_explode_distance = 6f;
		rockets.max_explode_distance = 15f;

		// Each player bullet carries 40 damage.
		Kit.Add<bullet_manager>("bullet_manager").bullet_damage_capacity = 40f;

		GameObject environment = Kit.Obj("environment_settings");
		env_start_meta meta = environment.AddComponent<env_start_meta>();
		// The three skyboxes and the three ambient colours match by index, so day goes with white
		// and dusk with orange.
		meta.skyboxes = new[] { new Material { name = "sky_day" }, new Material { name = "sky_dusk" }, new Material { name = "sky_storm" } };
		meta.ambient_color = new[] { Color.white, new Color(1f, 0.7f, 0.5f, 1f), new Color(0.5f, 0.5f, 0.6f, 1f) };
		// An empty sequence array, together with random_after and use_fog, sets how the
		// environment starts.
		meta.public_seq_array = new int[0];
		meta.start_effects_type = env_start_meta.start_effects.random_after;
		meta.fog_value = env_start_meta.fog_checker.use_fog;
		// The directional light is a separate child named "sun".
		meta.dir_light = Kit.Add<Light>("sun", environment.transform);
		environment.AddComponent<sky_box_rotation>();

		// ---- sounds ----
		interactive_sound_player voices = Kit.Add<interactive_sound_player>("interactive_sound", null, "interactive_sound");
		// Every sound object gets its own AudioSource to play through.
		voices.gameObject.AddComponent<AudioSource>();
		voices.game_manager = manager;
		Voices(voices);
		// The gun plays its voice lines through this same player.
		crew.sound_player = voices;

		Sounds_Manager_NEW background_voices = Kit.Add<Sounds_Manager_NEW>("background_voices");
		background_voices.gameObject.AddComponent<AudioSource>();
		// Three 2 s clips named "bg_voice_0" to "bg_voice_2".
		background_voices.BG_VoiceOvers = Kit.Clips("bg_voice", 3, 2f);

		machine_moving_sound machine = Kit.Add<machine_moving_sound>("machine_sound", null, "machine_sound");
		machine.gameObject.AddComponent<AudioSource>();
		// The field name is used as the script declares it.
		machine.machie_Moving_sound = Kit.Clip("turret_turning", 1f);

		GameObject music = Kit.Obj("ingame_music", null, "ingame_music");
		music.AddComponent<AudioSource>();
		// Index 2 is the track the alarm asks for.
		music.AddComponent<ingame_music>().clips = Kit.Clips("ingame_music", 3, 60f);
		// The gun holds the music GameObject itself, not its ingame_music component.
		crew.ingame_music = music;

		// ---- points enemies spawn at and move between ----
		BoatPositions boat_positions = Kit.Add<BoatPositions>("boat_positions", null, "boat_positions");
		// Four spawn points out at sea (z 105 to 120) and four destinations near the shore (z 44
		// to 50).
		boat_positions.boat_spwan_positions = Points("boat_spawn", boat_positions.transform,
			new Vector3(-40, 0, 110), new Vector3(-10, 0, 120), new Vector3(20, 0, 115), new Vector3(45, 0, 105));
		boat_positions.boat_dest_positions = Points("boat_dest", boat_positions.transform,
			new Vector3(-18, 0, 45), new Vector3(-6, 0, 50), new Vector3(8, 0, 48), new Vector3(20, 0, 44));

		// Each set of points gets its own object with a tag, and the scripts find the sets through
		// those tags.
		class_of_trans humvee_spawn = Kit.Add<class_of_trans>("humvee_spawn_pos", null, "humvee_spawn_pos");
		humvee_spawn.trasn = Points("humvee_spawn", humvee_spawn.transform, new Vector3(-60, 0, 40), new Vector3(60, 0, 42));
		// Humvee_Mover drives back to the first child of its spawn point.
		foreach (Transform t in humvee_spawn.trasn) Obj("return_point", t, new Vector3(0, 0, -5));
		// Humvees end their drive on the shore's far edge, at z 36 to 38.
		class_of_trans humvee_end = Kit.Add<class_of_trans>("humvee_end_pos", null, "humvee_end_pos");
		humvee_end.trasn = Points("humvee_end", humvee_end.transform, new Vector3(-10, 0, 36), new Vector3(10, 0, 38));
		class_of_trans heli_spawn = Kit.Add<class_of_trans>("heli_spawn_pos", null, "heli_spawn_pos");
		// Helicopters appear at height 25, far out at z 130, and come in to hover at heights 14 to
		// 18 around z 55 to 60.
		heli_spawn.trasn = Points("heli_spawn", heli_spawn.transform, new Vector3(-70, 25, 130), new Vector3(70, 25, 130));
		class_of_trans drone_spawn = Kit.Add<class_of_trans>("drone_spawn_pos", null, "drone_spawn_pos");
		drone_spawn.trasn = Points("drone_spawn", drone_spawn.transform, new Vector3(-50, 20, 120), new Vector3(50, 20, 120));
		class_of_trans heli_dest = Kit.Add<class_of_trans>("heli_dest_pos", null, "heli_dest_pos");
		heli_dest.trasn = Points("heli_dest", heli_dest.transform, new Vector3(-12, 14, 55), new Vector3(12, 14, 55), new Vector3(0, 18, 60));

		// Containers of wander points: GetComponentsInChildren includes the container itself.
		Points("heli_way", Kit.Obj("heli_moving_container", null, "heli_moving_container").transform,
			new Vector3(-15, 14, 55), new Vector3(0, 16, 60), new Vector3(15, 14, 55));
		// The bird's container holds four wander points, from height 20 to 28 over the sea.
		Points("bird_way", Kit.Obj("bird_moving_container", null, "bird_moving_container").transform,
			new Vector3(-30, 22, 70), new Vector3(0, 28, 90), new Vector3(30, 22, 70), new Vector3(0, 20, 60));

		position_distributor distributor = Kit.Add<position_distributor>("dest_wand", null, "dest_wand");
		// Six wander points and ten attack points, all on the shore between z 25 and 40.
		distributor.wand_pos = Points("wand", distributor.transform,
			new Vector3(-8, 0, 34), new Vector3(-3, 0, 38), new Vector3(3, 0, 36), new Vector3(8, 0, 34), new Vector3(-5, 0, 40), new Vector3(6, 0, 40));
		distributor.attacking_pos = Points("attack", distributor.transform,
			new Vector3(-9, 0, 26), new Vector3(-7, 0, 28), new Vector3(-5, 0, 25), new Vector3(-3, 0, 27), new Vector3(-1, 0, 26),
			new Vector3(1, 0, 28), new Vector3(3, 0, 25), new Vector3(5, 0, 27), new Vector3(7, 0, 26), new Vector3(9, 0, 28));

		dest_positions firing = Kit.Add<dest_positions>("dest_pos", null, "dest_pos");
		// Six firing spots; the last one, at (0, 0, 34), stands behind the rest.
		firing.dest_pos = Points("firing", firing.transform,
			new Vector3(-8, 0, 30), new Vector3(-4, 0, 31), new Vector3(0, 0, 30), new Vector3(4, 0, 31), new Vector3(8, 0, 30), new Vector3(0, 0, 34));
		for (int i = 0; i < firing.dest_pos.Length; i++)
		{
			target_properties spot = firing.dest_pos[i].gameObject.AddComponent<target_properties>();
			// Indices 0, 2 and 4 are blockers. Only index 5 is a pillar, and its side point is a
			// child 3 units to the right, at world (3, 0, 34).
			spot.is_blocker = i % 2 == 0;
			spot.is_pillar = i == 5;
			if (spot.is_pillar) spot.pillar_new_destination = Obj("pillar_side", firing.dest_pos[i], new Vector3(3, 0, 0)).transform;
		}

		dest_positions patrol = Kit.Add<dest_positions>("patrol_pos", null, "patrol_pos");
		// Three patrol points behind the shore, at z 42 to 44.
		patrol.dest_pos = Points("patrol", patrol.transform, new Vector3(-12, 0, 42), new Vector3(0, 0, 44), new Vector3(12, 0, 42));

		// ---- decoration: what level_optimizer switches off on slow devices ----
		GameObject clouds = Kit.Obj("clouds");
		// The clouds are only a renderer with no mesh, just something for the optimizer to switch
		// off.
		clouds.AddComponent<MeshRenderer>();
		hilimove patrol_heli = Kit.Add<hilimove>("background_heli");
		// The background helicopter crosses from x -150 to x 150 at height 40, far out at z 200.
		patrol_heli.start_point = Obj("background_heli_start", null, new Vector3(-150, 40, 200)).transform;
		patrol_heli.end_point = Obj("background_heli_end", null, new Vector3(150, 40, 200)).transform;
		patrol_heli.blast_prefab = explosion;
		AudioSource rotor = patrol_heli.gameObject.AddComponent<AudioSource>();
		rotor.clip = Kit.Clip("heli_rotor", 3f);
		rotor.loop = true;
		Random_Explosions far_battle = Kit.Add<Random_Explosions>("far_battle");
		far_battle.Explosions = new[] { explosion, small_explosion };
		// Two distant spots, at z 180 and 190, where random explosions go off.
		far_battle.Points = new[] {
			Obj("far_blast_1", far_battle.transform, new Vector3(-80, 0, 180)), Obj("far_blast_2", far_battle.transform, new Vector3(60, 0, 190)) };
		level_optimizer optimizer = Kit.Add<level_optimizer>("level_optimizer");
		// One object in each of the first three lists, and an empty fourth list.
		optimizer.list1 = new[] { clouds };
		optimizer.list2 = new[] { patrol_heli.gameObject };
		optimizer.list3 = new[] { far_battle.gameObject };
		optimizer.list4 = new GameObject[0];

		// A bird wandering over the sea; its attack (start_shooting) and the kill run have no
		// caller in the code.
		Bird();

		// ---- the HUD ----
		Transform canvas = Kit.Add<RectTransform>("canvas").transform;
		// The HUD needs the components built above, so it comes after all of them.
		Hud(canvas, starter, gui, crew, turret_look, look, damage, barrel_look);

		// player_damage_controller's prefabs and points
		damage.glow_Effect = glow;
		damage.glow_position = glow_position;

		// ---- prefabs last: everything they hold is built ----
		foreach (GameObject p in new[] { explosion, small_explosion, blood, enemy_bullet, enemy_rocket, boat_rocket, body_parts, soldier,
			paratrooper, wandering_soldier, boat_soldier, boat, heli, humvee, player_bullet, jet, glow })
			Kit.Prefab(p);
		// The environments referenced by game_starter.env_array become prefabs too.
		foreach (GameObject p in environments) Kit.Prefab(p);
	}

	// ================= the HUD and its panels =================

	static void Hud(Transform canvas, game_starter starter, InGameGUI gui, Crew_Turret_Controller crew, Turret_Mouse_Look turret_look,
		MouseLook look, player_damage_controller damage, Look_To_shoot_point barrel_look)
	{
		// The crosshair sits straight under the canvas at the origin, so its position is in screen
		// pixels, as the scripts move it and cast their ray through it.
		Image crosshair = Kit.Image("crosshair", canvas);
		// The crosshair's green has red and blue of 0, so the screen printout shows its colour.
		crosshair.color = Color.green;
		// At 1280 by 800 this puts the crosshair at (640, 400), the middle of the screen.
		crosshair.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		// The gun, the turret look and the barrel look all share this one crosshair object.
		crew.cross_hair = crosshair.gameObject;
		turret_look.crossHair = crosshair.gameObject;
		barrel_look.cross_Hair = crosshair.gameObject;

		// Touch areas of the legacy GUITextures (pixel rects, y from the bottom).
		GUITexture shoot_area = Kit.Add<GUITexture>("shoot_touch_area", canvas);
		// A square from x 1080 to 1260 and y 40 to 220, in the lower right corner.
		shoot_area.pixelInset = new Rect(1080, 40, 180, 180);
		GUITexture zoom_area = Kit.Add<GUITexture>("zoom_touch_area", canvas);
		// A tall strip on the left, from x 20 to 100 and y 200 to 600.
		zoom_area.pixelInset = new Rect(20, 200, 80, 400);
		GUITexture look_area = Kit.Add<GUITexture>("look_touch_area", canvas);
		// The look area covers the whole screen, so it overlaps the shoot and zoom areas.
		look_area.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		turret_look.shoot_tex = shoot_area;
		look.touch_moving_tex = look_area;
		look.slider_tex = zoom_area;

		// ---- in-game panel ----
		GameObject ingame = Kit.Panel("ingame_panel", canvas, true);
		Transform h = ingame.transform;
		gui.ingame_penel = ingame;
		Image health = Kit.Image("player_health", h);
		// Filled images, so the screen printout shows their fill amounts.
		health.type = Image.Type.Filled;
		gui.health_img = health;
		Image base_health = Kit.Image("base_health", h);
		base_health.type = Image.Type.Filled;
		gui.base_health_image = base_health;
		gui.blue_health = Kit.Sprite("blue_health");
		// Starts at "100", and the GUI updates it from there.
		gui.health_value_count = Kit.Text("health_value", h, "100");
		gui.enemies_killed_count = Kit.Text("enemies_killed", h, "0");
		// HUDFPS writes to the Text component on its own object.
		Kit.Add<HUDFPS>("fps", h).gameObject.AddComponent<Text>();
		GameObject head_shot = Kit.Image("head_shot", h).gameObject;
		curve_fadeout_image head_shot_fade = head_shot.AddComponent<curve_fadeout_image>();
		head_shot_fade.curve = Kit.Curve();
		head_shot_fade.next_obj = new GameObject[0];
		// The head-shot picture fades along the linear curve, disables itself afterwards and
		// starts hidden.
		head_shot_fade.should_disable = true;
		head_shot.SetActive(false);
		crew.head_shot_obj = head_shot;
		// The reloading image holds a label and starts hidden until the gun shows it.
		GameObject reloading = Kit.Image("reloading", h).gameObject;
		Kit.Text("reloading_label", reloading.transform, "RELOADING");
		reloading.SetActive(false);
		crew.Reloading_Image = reloading;
		gui.rocket_launcher_obj = Kit.Image("rocket_launcher", h).gameObject;
		gui.rocket_count_left = Kit.Text("rocket_count_left", h, "").gameObject;
		// Inactive returns the object it was given, so the hidden object can be assigned in the
		// same line.
		gui.out_of_rockets = Inactive(Kit.Image("out_of_rockets", h).gameObject);

		// The controls, hidden by game_starter until the start button.
		GameObject controls = Kit.Obj("hud_controls", h);
		Transform c = controls.transform;
		// The shoot button's onClick is wired directly with AddListener rather than through
		// Kit.Button.
		continous_clicked shoot = Kit.Add<continous_clicked>("shoot", c);
		shoot.onClick.AddListener(() => shoot.on_press());
		crew.shoot_Btn = shoot.gameObject;
		turret_look.shoot_obj = shoot.gameObject;
		// The air strike and medic kit counts are text children of their buttons.
		Button air_strike = Kit.Button("air_strike", c, () => gui.air_strike_pressed());
		gui.air_strike_count = Kit.Text("air_strike_count", air_strike.transform, "0");
		Button medic = Kit.Button("medic_kit", c, () => gui.medi_kit_pressed());
		gui.medi_kit_count = Kit.Text("medic_kit_count", medic.transform, "0");
		Kit.Button("pause", c, () => gui.paused_btn_pressed());
		// game_starter's list of start objects holds just this group, which contains every
		// control.
		starter.start_objs = new[] { controls };

		// The zoom panel: the zoom level shown; no script of the game handles a zoom change.
		GameObject zoom = Kit.Obj("zoom_panel", h, "zoom_panel");
		// The zoom slider's object goes to MouseLook, and the test component is given the zoom
		// level text.
		Slider zoom_slider = Kit.Add<Slider>("zoom_slider", zoom.transform);
		look.slider_obj = zoom_slider.gameObject;
		zoom.AddComponent<test>().zoom_level_text = Kit.Text("zoom_level", zoom.transform);

		// ---- damage overlays ----
		Image overlay = Kit.Image("damage_overlay", canvas);
		// An opaque red, so its colour shows in the screen printout.
		overlay.color = new Color(1f, 0f, 0f, 1f);
		damage.damage_shower_texture = overlay;
		// The scratches panel starts hidden and is shared by the damage controller and the GUI.
		GameObject scratches = Kit.Panel("scratches", canvas);
		damage.scraths = scratches;
		damage.ingame_panel = ingame;
		gui.scrath_panel = scratches;

		// ---- start panel ----
		GameObject start = Kit.Panel("start_panel", canvas, true);
		// The level number text is left empty here, for game_starter to fill in.
		starter.start_panel = start;
		Kit.Text("level_label", start.transform, "LEVEL");
		starter.level_show_text = Kit.Text("level_number", start.transform);
		// Pressing start calls start_the_game on game_starter.
		Kit.Button("start", start.transform, () => starter.start_the_game());

		// ---- in-game tutorial ----
		GameObject tutorials = Kit.Panel("tutorials", canvas, false, "tut_manager");
		// The tutorials panel starts hidden and carries the "tut_manager" tag.
		starter.tutorials = tutorials;
		ingame_tutorial tut = tutorials.AddComponent<ingame_tutorial>();
		tut.mouse_look_script = look;
		// Each step is a hidden panel holding a hint and one button, and the button calls the
		// tutorial's handler for that step.
		tut.start_panel = TutStep("tut_start_panel", tutorials.transform, "Welcome to the gun! Drag to aim.", "tut_start", () => tut.Start_tutorial_pressed());
		tut.shoot_panel = TutStep("tut_shoot_panel", tutorials.transform, "Hold the fire button to shoot.", "tut_shoot", () => tut.shoot_pressed());
		tut.airstrike_panel = TutStep("tut_airstrike_panel", tutorials.transform, "Call an air strike to clear the shore.", "tut_airstrike", () => tut.airstrike_pressed());
		tut.medikit_panel = TutStep("tut_medikit_panel", tutorials.transform, "Use a medic kit to heal.", "tut_medikit", () => tut.medikit_pressed());

		// ---- pause panel ----
		GameObject pause = Kit.Panel("pause_panel", canvas);
		// The pause panel and the panels after it all start hidden.
		gui.pause_panel = pause;
		Kit.Button("resume", pause.transform, () => gui.resume_pressed());
		Kit.Button("restart", pause.transform, () => gui.restart_btn_pressed());
		Kit.Button("home", pause.transform, () => gui.home_btn_pressed());
		// The remove-ads buttons here and in the coin store also carry can_enable, flagged as a
		// remove button.
		Kit.Button("pause_remove_ads", pause.transform, () => gui.remove_ads()).gameObject.AddComponent<can_enable>().is_remove_button = true;
		Kit.Button("quit_game", pause.transform, () => gui.exit());

		// ---- level end panels ----
		GameObject success = Kit.Panel("level_success_panel", canvas);
		Transform s = success.transform;
		gui.level_success_panel = success;
		gui.game_end_total_coins = Kit.Text("success_coins", s);
		gui.game_end_enimies_killed_count = Kit.Text("success_kills", s);
		gui.game_end_headshots_count = Kit.Text("success_headshots", s);
		// The six success buttons are handed over in this order, as one array.
		gui.success_btns = new[] {
			Kit.Button("next_level", s, () => gui.next_button_pressed()).gameObject,
			Kit.Button("success_restart", s, () => gui.restart_btn_pressed()).gameObject,
			Kit.Button("success_home", s, () => gui.home_btn_pressed()).gameObject,
			Kit.Button("double_coins", s, () => gui.reward_video_add_coins()).gameObject,
			Kit.Button("share", s, () => gui.share_game_simple()).gameObject,
			Kit.Button("success_more_games", s, () => gui.open_more_games1()).gameObject,
		};
		// The rate button gets no click action; rate_us_check on it provides its behaviour.
		Button rate_button = Kit.Button("success_rate", s, null);
		Kit.Text("success_rate_label", rate_button.transform, "RATE US");
		rate_button.gameObject.AddComponent<rate_us_check>();

		GameObject fail = Kit.Panel("level_fail_panel", canvas);
		gui.level_fail_panel = fail;
		Kit.Text("fail_label", fail.transform, "MISSION FAILED");
		Kit.Button("fail_restart", fail.transform, () => gui.restart_btn_pressed());
		Kit.Button("fail_home", fail.transform, () => gui.home_btn_pressed());
		Kit.Button("fail_buy", fail.transform, () => gui.buy_button_pressed());

		GameObject doubled = Kit.Panel("doubled_panel", canvas);
		gui.doubled_panel = doubled;
		gui.double_coins_text = Kit.Text("doubled_coins", doubled.transform);
		Kit.Button("doubled_close", doubled.transform, () => gui.close_doubled_panel());

		GameObject rate = Kit.Panel("rate_us_panel", canvas);
		gui.rate_us_panel = rate;
		rate_us_panel rate_script = rate.AddComponent<rate_us_panel>();
		Kit.Button("rate_us", rate.transform, () => rate_script.rate_us_ingame_pressed());
		Kit.Button("rate_us_later", rate.transform, () => rate_script.close_ingame_pressed());

		GameObject rate_check = Kit.Panel("rate_check_panel", canvas);
		gui.rate_us_check = rate_check;
		Kit.Text("rate_check_question", rate_check.transform, "Do you like the game?");
		// Yes passes 1 and no passes 0 to the same handler.
		Kit.Button("rate_check_yes", rate_check.transform, () => gui.yes_or_no(1));
		Kit.Button("rate_check_no", rate_check.transform, () => gui.yes_or_no(0));

		GameObject no_coins = Kit.Panel("not_enough_coin_panel", canvas);
		gui.not_enough_coin_panel = no_coins;
		Kit.Button("not_enough_coin_back", no_coins.transform, () => gui.back_not_enough_coin());

		GameObject end_ad = Kit.Panel("end_ad", canvas);
		gui.adv_obj = end_ad;
		// The close button hides the end ad panel directly, with no script call.
		Kit.Button("end_ad_close", end_ad.transform, () => end_ad.SetActive(false));

		// ---- stores ----
		GameObject nec = NecPanel(canvas);
		// The coin store is built first because the item store's buy-coins button needs it.
		GameObject store = StorePanel(canvas, nec);
		gui.store_panel = store;

		// ---- loading panel and house ads ----
		GameObject loading = Kit.Panel("loading_panel", canvas);
		// The loading panel has a label, a percentage and a filled bar, all driven by
		// loading_text.
		loading_text loader = loading.AddComponent<loading_text>();
		loader.loading_string = Kit.Text("loading_label", loading.transform, "LOADING...");
		loader.percentage_loaded = Kit.Text("loading_percentage", loading.transform, "0%");
		loader.loading_bar = Kit.Image("loading_bar", loading.transform);
		loader.loading_bar.type = Image.Type.Filled;
		gui.loading_obj = loading;
		// The house ads go straight under the canvas, not inside the loading panel; loading_text
		// only holds a reference to them.
		loader.objs = Kit.HouseAds(canvas);
	}

	/// <summary>
	/// A hidden panel with a hint text and one button that runs the given action.
	/// </summary>
	static GameObject TutStep(string name, Transform parent, string hint, string button, Action onClick)
	{
		GameObject panel = Kit.Panel(name, parent);
		Kit.Text(name + "_hint", panel.transform, hint);
		Kit.Button(button, panel.transform, onClick);
		return panel;
	}

	// The item store of the level (store_selection): medic kits and air strikes for coins.
	static GameObject StorePanel(Transform canvas, GameObject nec)
	{
		// Tagged "store".
		GameObject store = Kit.Panel("store_panel", canvas, false, "store");
		store_selection shop = store.AddComponent<store_selection>();
		shop.nec_panel = nec;
		Transform s = store.transform;
		// Each of these texts gets a show_values component with its own key_name.
		Kit.Add<Text>("store_coins", s).gameObject.AddComponent<show_values>().key_name = "total_coins";
		Kit.Add<Text>("store_medic_count", s).gameObject.AddComponent<show_values>().key_name = "medic_pack_count";
		Kit.Add<Text>("store_air_strike_count", s).gameObject.AddComponent<show_values>().key_name = "air_strike_count";
		string[] kinds = { "medic", "air_strike" };
		// In each array, slot 0 is the medic kit and slot 1 the air strike.
		shop.button_medic_aistrike = new GameObject[2];
		shop.panel_medic_airstirke = new GameObject[2];
		shop.price_buy_panels = new GameObject[2];
		shop.panels = new GameObject[2];
		for (int k = 0; k < 2; k++)
		{
			// The index is copied into a local inside the loop, so each tab's lambda keeps its own
			// value.
			int tab = k;
			Kit.Button("store_tab_" + kinds[k], s, () => shop.button_item_clicked(tab));
			shop.button_medic_aistrike[k] = Kit.Image("store_tab_" + kinds[k] + "_selected", s).gameObject;
			GameObject items = Kit.Obj("store_" + kinds[k] + "_items", s);
			shop.panel_medic_airstirke[k] = items;
			shop.panels[k] = items;
			// Both kinds sell the same packs: 1 for 500 coins, 3 for 800 and 5 for 1000.
			int[] counts = { 1, 3, 5 }, prices = { 500, 800, 1000 };
			for (int i = 0; i < 3; i++)
			{
				// The variable is declared before the lambda that reads it, so at click time the
				// lambda sees the button it belongs to.
				Button item = null;
				if (k == 0) item = Kit.Button("buy_medic_" + counts[i], items.transform, () => shop.buy_medic_pack(item.gameObject));
				else item = Kit.Button("buy_air_strike_" + counts[i], items.transform, () => shop.buy_air_strike_pack(item.gameObject));
				purchase_meta price = item.gameObject.AddComponent<purchase_meta>();
				price.number_of_items = counts[i];
				price.price = prices[i];
				price.text_label = Kit.Text("price", item.transform);
			}
			// A separate copy for the price panel's lambda.
			int panel = k;
			Kit.Button("store_price_info_" + kinds[k], s, () => shop.Show_Price_Panel(panel));
			shop.price_buy_panels[k] = Kit.Image("store_price_panel_" + kinds[k], s).gameObject;
		}
		// Two calls on the button, as the inspector wires them: the packs return to the store.
		Kit.Button("store_buy_coins", s, () => { shop.open_nec_panel(); nec.GetComponent<nec_selection>().set_prev_panel(store); });
		// The back button calls back_pressed on the item store.
		Kit.Button("store_back", s, () => shop.back_pressed());
		return store;
	}

	// The coin packs (nec_selection), bought through the ads object.
	static GameObject NecPanel(Transform canvas)
	{
		// Tagged "nec".
		GameObject nec = Kit.Panel("nec_panel", canvas, false, "nec");
		nec_selection packs = nec.AddComponent<nec_selection>();
		Transform n = nec.transform;
		// The coins and the price labels match by index, for example 500 coins at "$0.99".
		packs.coins_count = new[] { 500, 1200, 2500, 6000, 15000, 40000 };
		packs.buy_prices = new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$14.99", "$29.99" };
		packs.pack_coins_text_fields = new Text[6];
		packs.pack_price_text_fields = new Text[6];
		// The six buy methods are listed in pack order, so the button "coin_pack_1" calls the
		// first one.
		Action[] buy = { packs.buy_coins_pack_one, packs.buy_coins_pack_two, packs.buy_coins_pack_three,
			packs.buy_coins_pack_fourth, packs.buy_coins_pack_fifth, packs.buy_coins_pack_sixth };
		for (int i = 0; i < 6; i++)
		{
			Button b = Kit.Button("coin_pack_" + (i + 1), n, buy[i]);
			packs.pack_coins_text_fields[i] = Kit.Text("pack_coins", b.transform);
			packs.pack_price_text_fields[i] = Kit.Text("pack_price", b.transform);
		}
		Kit.Button("nec_remove_ads", n, () => packs.remove_ads()).gameObject.AddComponent<can_enable>().is_remove_button = true;
		// The OK button calls ok_pressed on the coin store.
		Kit.Button("nec_ok", n, () => packs.ok_pressed());
		return nec;
	}

	/// <summary>
	/// Each sound is a named clip of fixed length, and the lists hold 2 or 3 numbered clips.
	/// </summary>
	static void Voices(interactive_sound_player v)
	{
		v.bullet_sound = Kit.Clip("enemy_bullet", 0.3f);
		v.rocket_sound = Kit.Clip("enemy_rocket", 1f);
		v.explosion_ship = Kit.Clip("ship_explosion", 2f);
		v.mans_left = Kit.Clips("mans_left", 3, 1.5f);
		v.dont_waste_bullet = Kit.Clips("dont_waste_bullets", 2, 1.5f);
		v.golden_bullet = Kit.Clips("golden_bullet", 2, 1.5f);
		v.head_shot = Kit.Clip("head_shot", 1f);
		v.kill_them_all = Kit.Clips("kill_them_all", 2, 2f);
		v.looser = Kit.Clip("looser", 2f);
		v.mission_accom = Kit.Clips("mission_accomplished", 2, 2.5f);
		v.open_fire = Kit.Clip("open_fire", 1.5f);
		v.random_military_sound = Kit.Clip("military_chatter", 3f);
		v.request_air_support = Kit.Clip("request_air_support", 2f);
		v.shoot_for_head = Kit.Clip("shoot_for_head", 1.5f);
		v.try_again = Kit.Clip("try_again", 1.5f);
		v.try_some_time = Kit.Clip("try_some_other_time", 1.5f);
		v.under_heavy_fire = Kit.Clip("under_heavy_fire", 1.5f);
		v.you_are_notgood = Kit.Clip("you_are_not_good", 1.5f);
		v.you_not_forjob = Kit.Clip("you_are_not_for_the_job", 1.5f);
		v.you_are_spotted = Kit.Clips("you_are_spotted", 2, 1.5f);
		v.generic_mission_fail = Kit.Clips("mission_failed", 2, 2.5f);
		v.spotted_sound = Kit.Clip("spotted", 1f);
		v.wave_sounds = Kit.Clips("wave_incoming", 2, 2f);
		v.barrel_blast = Kit.Clip("barrel_blast", 1.5f);
	}

	// ================= prefabs =================

	// An effect that removes itself after its time (explosions, blood, glows).
	static GameObject Effect(string name, float life)
	{
		GameObject go = Kit.Obj(name);
		go.AddComponent<ParticleSystem>();
		// The effect is removed after its life: 2 s for an explosion and 1 s for blood.
		go.AddComponent<destroy_after>().destroy_time = life;
		return go;
	}

	static GameObject EnemyBullet(string name, bool is_rocket, float damage)
	{
		GameObject go = Kit.Obj(name);
		// Layer 9, like the player.
		go.layer = IgnoreRaycast;
		enemy_bullet_mover mover = go.AddComponent<enemy_bullet_mover>();
		mover.is_rocket = is_rocket;
		mover.damage = damage;
		Projectile(go);
		return go;
	}

	static GameObject BoatRocket(GameObject hit)
	{
		GameObject go = Kit.Obj("boat_rocket");
		go.layer = IgnoreRaycast;
		enemy_rocket_mover mover = go.AddComponent<enemy_rocket_mover>();
		mover.is_rocket = true;
		// Like the enemy rocket, 10 damage, and it shows the effect that was passed in where it
		// hits.
		mover.damage = 10f;
		mover.hit_particles = hit;
		Projectile(go);
		return go;
	}

	// A trigger that flies by its script: a kinematic body, so it meets colliders without physics.
	static void Projectile(GameObject go)
	{
		// A trigger sphere of radius 0.3 on a kinematic body without gravity.
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = 0.3f;
		sphere.isTrigger = true;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
	}

	static GameObject PlayerBullet(GameObject explosion, GameObject ground_hit)
	{
		// The player's shell is also on layer 9. It gets its mover but no collider or body here.
		GameObject go = Kit.Obj("flak_shell");
		go.layer = IgnoreRaycast;
		player_bullet_mover mover = go.AddComponent<player_bullet_mover>();
		// Explosive shells: a hit on a blocker or a barrel sets off rocket_damage_controller.
		mover.is_rocket = true;
		mover.explosion = explosion;
		mover.ground_hit_particles = ground_hit;
		return go;
	}

	static GameObject Jet()
	{
		// The jet's engine sound is a 3 s clip.
		GameObject go = Kit.Obj("air_strike_jet");
		go.AddComponent<air_strike_movement>();
		AudioSource engine = go.AddComponent<AudioSource>();
		engine.clip = Kit.Clip("jet_flyby", 3f);
		return go;
	}

	// A soldier's health bar: the bar's Image and its foreground, scaled by health_bar_controller.
	static GameObject HealthBar(Transform soldier)
	{
		// The bar sits 2.4 units up, just above the head, which reaches 2.2.
		GameObject bar = Obj("soldier_health", soldier, new Vector3(0, 2.4f, 0));
		bar.AddComponent<Image>();
		health_bar_controller controller = bar.AddComponent<health_bar_controller>();
		controller.fg_object = Obj("soldier_health_fg", bar.transform, Vector3.zero);
		controller.fg_object.AddComponent<SpriteRenderer>();
		return bar;
	}

	// The body the gun's ray hits (tagged enemy_soldier) and a head on top (tagged head).
	static void SoldierBody(GameObject go)
	{
		// The body box spans heights 0 to 1.7. The head sphere at 1.95 with radius 0.25 spans 1.7
		// to 2.2, so it sits right on top.
		Box(go, new Vector3(0, 0.85f, 0), new Vector3(0.8f, 1.7f, 0.8f), false);
		GameObject head = Obj("head", go.transform, new Vector3(0, 1.95f, 0), "head");
		head.AddComponent<SphereCollider>().radius = 0.25f;
	}

	// A soldier with legacy animation clips (enemy_controller): stands, faces the player, fires each
	// time its fire clip ends; a paratrooper first drops from 50 units up.
	static GameObject Soldier(GameObject bullet, GameObject blood, GameObject explosion, bool paratrooper)
	{
		// Both kinds of soldier carry the "enemy_soldier" tag.
		GameObject go = Kit.Obj(paratrooper ? "paratrooper" : "soldier", null, "enemy_soldier");
		SoldierBody(go);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		Animation anim = go.AddComponent<Animation>();
		string[] clips = { "idle", "walk", "run", "crouch", "death", "fire", "blast_death", "stand_alert" };
		float[] lengths = { 2f, 1f, 0.8f, 1f, 1.5f, 1f, 2f, 2f };
		// The clip names and lengths match by index, and the controller gets the same names, so
		// fire plays a 1 s clip.
		for (int i = 0; i < clips.Length; i++) anim.clips.Add(new AnimationState { name = clips[i], length = lengths[i] });
		enemy_controller controller = go.AddComponent<enemy_controller>();
		controller.animations = clips;
		controller.anim = anim;
		controller.bullet_prefab = bullet;
		// Bullets leave from 1.4 units up, a little to the right and in front.
		controller.bullet_fire_pos = Obj("fire_pos", go.transform, new Vector3(0.3f, 1.4f, 0.6f)).transform;
		controller.blood_prefab = blood;
		controller.blood_ins_pos = Obj("blood_pos", go.transform, new Vector3(0, 1.3f, 0)).transform;
		controller.air_strike_explosion = explosion;
		// The arrow starts hidden, 3 units above the soldier.
		controller.arrow_ptr = Inactive(Obj("arrow", go.transform, new Vector3(0, 3f, 0)));
		controller.arrow_ptr.AddComponent<SpriteRenderer>();
		controller.health_dis_contrl = HealthBar(go.transform);
		controller.is_paratrooper = paratrooper;
		if (paratrooper)
		{
			// The parachute sits 3.5 units up; only the paratrooper gets one.
			controller.parachute_obj = Obj("parachute", go.transform, new Vector3(0, 3.5f, 0));
			controller.parachute_obj.AddComponent<MeshRenderer>();
		}
		return go;
	}

	// A soldier driven by an Animator and a NavMeshAgent (enemy_damage with enemy_movement1, or
	// enemy_movement2 handing over to enemy_attacking_1). The controller asset that moves its
	// Animator between states is art; stateTags gives the tags of the states the scripts test.
	static GameObject AnimatedSoldier(string name, bool boat_soldier, GameObject bullet, GameObject blood, GameObject explosion, GameObject body_parts)
	{
		GameObject go = Kit.Obj(name, null, "enemy_soldier");
		SoldierBody(go);
		// Unlike the soldier with legacy clips, this soldier moves with a NavMeshAgent and has no
		// Rigidbody.
		NavMeshAgentOn(go);
		GameObject model = Obj("model", go.transform, Vector3.zero);
		Animator animator = model.AddComponent<Animator>();
		// crouch_behind shares firing_stand_tag, and both hit states share hit_tag, so each pair
		// passes the same tag test.
		animator.stateTags["look_here_there"] = "look_here_there_tag";
		animator.stateTags["idle_look"] = "idle_look_tag";
		animator.stateTags["firing_stand"] = "firing_stand_tag";
		animator.stateTags["crouch_behind"] = "firing_stand_tag";
		animator.stateTags["idle_pillar"] = "idle_for_pillar";
		animator.stateTags["hit_state"] = "hit_tag";
		animator.stateTags["hit_state_2"] = "hit_tag";
		model.AddComponent<SoldierAnimatorController>();

		enemy_damage damage = go.AddComponent<enemy_damage>();
		damage.blood_prefab = blood;
		damage.explosion_prefeb = explosion;
		// The same explosion object fills three fields, and body_parts fills both the body-parts
		// and the ragdoll field.
		damage.explosion = explosion;
		damage.body_parts = body_parts;
		damage.raggdoll_prefab = body_parts;
		damage.barrel_explosion = explosion;
		damage.health_dis_contrl = HealthBar(go.transform);
		damage.animator = animator;
		go.AddComponent<enemy_properties>();
		// The fire position sits under the model, not under the root.
		Transform fire_pos = Obj("fire_pos", model.transform, new Vector3(0.3f, 1.4f, 0.6f)).transform;

		if (boat_soldier)
		{
			// The boat soldier's attack script starts disabled, and enemy_boat_fix is added
			// alongside it.
			enemy_movement2 mover = go.AddComponent<enemy_movement2>();
			mover.anim_controller = animator;
			enemy_attacking_1 attack = go.AddComponent<enemy_attacking_1>();
			attack.animtor_obj = model;
			attack.anim_controller = animator;
			attack.bullet_prefab = bullet;
			attack.bullet_fire_pos = fire_pos;
			attack.enabled = false;
			go.AddComponent<enemy_boat_fix>();
		}
		else
		{
			// The wandering soldier only moves, using the same Animator.
			go.AddComponent<enemy_movement1>().anim = animator;
		}
		go.AddComponent<ParagonAI.BaseScript>();
		// The ParagonAI scripts are added, with the gun script disabled.
		go.AddComponent<ParagonAI.GunScript>().enabled = false;
		return go;
	}

	static void NavMeshAgentOn(GameObject go)
	{
		// Every agent here moves at speed 3.5.
		go.AddComponent<UnityEngine.AI.NavMeshAgent>().speed = 3.5f;
	}

	// Limbs thrown apart when an Animator soldier dies.
	static GameObject BodyParts()
	{
		GameObject go = Kit.Obj("body_parts");
		Shatter_BodyParts shatter = go.AddComponent<Shatter_BodyParts>();
		// Force 300 within a radius of 3, and the whole set is removed after 3 s.
		shatter.force = 300f;
		shatter.radius = 3f;
		go.AddComponent<destroy_after>().destroy_time = 3f;
		string[] parts = { "torso", "arm_l", "arm_r", "leg_l", "leg_r" };
		for (int i = 0; i < parts.Length; i++)
		{
			// The five parts sit 0.3 apart along x, from x -0.6 for the torso to x 0.6 for the
			// right leg.
			GameObject part = Obj(parts[i], go.transform, new Vector3((i - 2) * 0.3f, 1f, 0));
			part.AddComponent<Rigidbody>();
			// Each part has a trigger box and a non-kinematic Rigidbody.
			Box(part, Vector3.zero, new Vector3(0.3f, 0.5f, 0.3f), true);
		}
		return go;
	}

	static GameObject Boat(GameObject rocket, GameObject explosion)
	{
		GameObject go = Kit.Obj("boat", null, "enemy_boat");
		// A box 4 wide and 10 long along z, raised one unit so it spans heights 0 to 2.
		Box(go, new Vector3(0, 1, 0), new Vector3(4, 2, 10), false);
		go.AddComponent<BoatMovement>();
		BoatHealth health = go.AddComponent<BoatHealth>();
		health.explosion = explosion;
		// The wreck becomes a prefab inside BoatWreck, while the boat itself becomes one at the
		// end of Build.
		health.destory_boat = BoatWreck();
		enemy_boat_attacking attack = go.AddComponent<enemy_boat_attacking>();
		attack.Tank_Turret = Obj("boat_turret", go.transform, new Vector3(0, 2.2f, 2));
		attack.bullet_fire_pos = Obj("rocket_pos", attack.Tank_Turret.transform, new Vector3(0, 0.3f, 1.5f)).transform;
		attack.bullet_prefab = rocket;
		// The boat's attack script starts disabled.
		attack.enabled = false;
		return go;
	}

	// The sinking pieces of a destroyed boat, pushed apart by upperja.
	static GameObject BoatWreck()
	{
		GameObject go = Kit.Obj("boat_wreck");
		upperja pieces = go.AddComponent<upperja>();
		pieces.parts = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Three pieces, at z -3, 0 and 3 along the hull.
			pieces.parts[i] = Obj("wreck_piece_" + i, go.transform, new Vector3(0, 0.5f, (i - 1) * 3));
			pieces.parts[i].AddComponent<Rigidbody>();
		}
		go.AddComponent<destroy_after>().destroy_time = 4f;
		return Kit.Prefab(go);
	}

	static GameObject Weapon(Transform parent, GameObject bullet, GameObject rocket, float min_distance, float fire_rate)
	{
		GameObject weapon = Obj("weapon", parent, new Vector3(0, 0.5f, 1.5f));
		enemy_weapon_controller controller = weapon.AddComponent<enemy_weapon_controller>();
		controller.bullet_prefab = bullet;
		controller.rocket_prefab = rocket;
		// Firing rockets depends on whether a rocket prefab was given; the humvee passes null.
		controller.has_rocket = rocket != null;
		controller.min_distance = min_distance;
		controller.fire_rate = fire_rate;
		// Two guns, half a unit to the left and right.
		controller.bullet_pos = new[] {
			Obj("gun_left", weapon.transform, new Vector3(-0.5f, 0, 0.5f)).transform,
			Obj("gun_right", weapon.transform, new Vector3(0.5f, 0, 0.5f)).transform };
		return weapon;
	}

	static GameObject Heli(GameObject bullet, GameObject rocket, GameObject explosion)
	{
		GameObject go = Kit.Obj("heli", null, "Enemy");
		Box(go, new Vector3(0, 0, 0), new Vector3(4, 3, 10), false);
		heli_controller controller = go.AddComponent<heli_controller>();
		// The helicopter fires from up to 120 units away, at a fire_rate of 0.25.
		controller.weapon = Weapon(go.transform, bullet, rocket, 120f, 0.25f);
		controller.air_strike_explosion = explosion;
		// The helicopter's moving script starts disabled.
		go.AddComponent<heli_moving>().enabled = false;
		AudioSource rotor = go.AddComponent<AudioSource>();
		rotor.clip = Kit.Clip("heli_rotor", 3f);
		rotor.loop = true;

		// The wreck falls and blows up on the ground (eexxplode).
		GameObject wreck = Kit.Obj("heli_wreck");
		Box(wreck, Vector3.zero, new Vector3(4, 3, 10), false);
		wreck.AddComponent<Rigidbody>();
		// The falling wreck carries eexxplode with the explosion and is removed after 10 s.
		wreck.AddComponent<eexxplode>().explosion = explosion;
		wreck.AddComponent<destroy_after>().destroy_time = 10f;
		controller.Destroyed_Heli_Prefab = Kit.Prefab(wreck);
		return go;
	}

	static GameObject Humvee(GameObject bullet, GameObject explosion)
	{
		GameObject go = Kit.Obj("humvee", null, "Enemy");
		Box(go, new Vector3(0, 1, 0), new Vector3(2.5f, 2, 5), false);
		NavMeshAgentOn(go);
		humvee_controller controller = go.AddComponent<humvee_controller>();
		// The humvee has no rockets and fires from up to 80 units away.
		controller.weapon = Weapon(go.transform, bullet, null, 80f, 0.25f);
		controller.air_strike_explosion = explosion;
		GameObject wreck = Kit.Obj("humvee_wreck");
		wreck.AddComponent<destroy_after>().destroy_time = 5f;
		controller.destroyed_car = Kit.Prefab(wreck);
		// The humvee is set to stay where it is and fire.
		go.AddComponent<What_To_do_With_Humvee>().Stay_and_Fire = true;
		return go;
	}

	// An environment: the shore, the player's spot, the three enemy spots, cover, sandbags and
	// barrels; the second one adds a burning tank wreck.
	static GameObject Environment(string name, bool warzone, GameObject explosion, GameObject small_explosion)
	{
		// Tagged "env".
		GameObject env = Kit.Obj(name, null, "env");
		array_start_pos start = env.AddComponent<array_start_pos>();
		// Matches the Player's position of (0, 6, 0).
		start.player_start_pos = Obj("player_start_pos", env.transform, new Vector3(0, 6, 0)).transform;
		// Three spots on the shore, at z 27 to 33.
		start.array_enemy_pos = new[] {
			Obj("enemy_pos_0", env.transform, new Vector3(-6, 0, 29)).transform,
			Obj("enemy_pos_1", env.transform, new Vector3(0, 0, 33)).transform,
			Obj("enemy_pos_2", env.transform, new Vector3(6, 0, 27)).transform };
		start.level_elements = new int[0];
		// Yaw from -60 to 60 degrees, starting straight ahead.
		start.rot_x_limits = new Vector3(60, -60, 0);
		// Only the harbour is flagged as having no fog.
		start.should_not_fog = !warzone;
		start.speed_of_chasing = 8f;
		env.AddComponent<env_component_toner>();

		// The ground is 400 by 400, centred at y -1, so its top is at -0.5. The shore strip lies
		// at -0.5 and is 0.2 thick, so it rises 0.1 above the ground.
		GameObject ground = Obj("ground", env.transform, new Vector3(0, -1, 60), "ground");
		Box(ground, Vector3.zero, new Vector3(400, 1, 400), false);
		GameObject shore = Obj("shore", env.transform, new Vector3(0, -0.5f, 30), "ground");
		Box(shore, Vector3.zero, new Vector3(60, 0.2f, 24), false);

		for (int i = 0; i < 3; i++)
		{
			// Three sandbag walls, at x -8, 0 and 8, all at z 28.5 and tagged "blocker".
			GameObject sandbags = Obj("sandbags_" + i, env.transform, new Vector3(-8 + 8 * i, 0.5f, 28.5f), "blocker");
			Box(sandbags, Vector3.zero, new Vector3(2.5f, 1, 0.8f), false);
		}
		// An unseen blocker, tagged by make_my_tag_auto, its mesh hidden.
		GameObject hidden = Obj("hidden_blocker", env.transform, new Vector3(0, 1, 45));
		// An untagged box 6 wide at z 45; make_my_tag_auto gives it its tag and removes its mesh.
		Box(hidden, Vector3.zero, new Vector3(6, 2, 1), false);
		hidden.AddComponent<MeshRenderer>();
		make_my_tag_auto auto_tag = hidden.AddComponent<make_my_tag_auto>();
		auto_tag.assign_tag = true;
		auto_tag.tag_to_assign_string = "blocker";
		auto_tag.remove_mesh = true;

		Cover("cover_left", env.transform, new Vector3(-4, 1, 24), small_explosion, false);
		// Only the right-hand cover in the warzone can explode.
		Cover("cover_right", env.transform, new Vector3(5, 1, 24), small_explosion, warzone);

		Barrel("barrel_0", env.transform, new Vector3(-2, 0.6f, 30), explosion);
		// Two barrels on the shore, at z 30 and 33.
		Barrel("barrel_1", env.transform, new Vector3(3, 0.6f, 33), explosion);
		if (warzone)
		{
			// The tank wreck uses the barrel's tag and its on_barrel_explode script, flagged as a
			// tank instead of a barrel.
			GameObject tank = Obj("tank_wreck", env.transform, new Vector3(-12, 1, 38), "explosion_barrel");
			Box(tank, Vector3.zero, new Vector3(3, 2, 6), false);
			on_barrel_explode wreck = tank.AddComponent<on_barrel_explode>();
			wreck.is_tank = true;
			wreck.explosion_particles = explosion;
			wreck.destroy_prefab = small_explosion;
		}
		return env;
	}

	// Cover that falls apart when shot (cover_health): its upper pieces drop and are removed, and
	// the cover itself and its base stop blocking (they are its remaining objects).
	static void Cover(string name, Transform parent, Vector3 position, GameObject explosion, bool explodable)
	{
		// The tag is given as the scripts spell it.
		GameObject cover = Obj(name, parent, position, "distructable_obj");
		Box(cover, Vector3.zero, new Vector3(3, 2, 1), false);
		cover_health health = cover.AddComponent<cover_health>();
		health.explosion_obj = explosion;
		health._is_explodable = explodable;
		health.destroyable_objs = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Two kinematic pieces, at x -0.5 and 0.5 on top of the cover, each with a trigger
			// box.
			GameObject piece = Obj(name + "_piece_" + i, cover.transform, new Vector3(i - 0.5f, 0.5f, 0));
			piece.AddComponent<Rigidbody>().isKinematic = true;
			Box(piece, Vector3.zero, new Vector3(1, 1, 1), true);
			health.destroyable_objs[i] = piece;
		}
		GameObject rest = Obj(name + "_base", cover.transform, new Vector3(0, -0.5f, 0));
		Box(rest, Vector3.zero, new Vector3(3, 1, 1), false);
		// What remains is the cover itself and its base.
		health.remaing_objs = new[] { cover, rest };
	}

	static void Barrel(string name, Transform parent, Vector3 position, GameObject explosion)
	{
		GameObject barrel = Obj(name, parent, position, "explosion_barrel");
		Box(barrel, Vector3.zero, new Vector3(0.8f, 1.2f, 0.8f), false);
		on_barrel_explode blast = barrel.AddComponent<on_barrel_explode>();
		blast.is_barrel = true;
		blast.explosion_particles = explosion;
		GameObject remains = Kit.Obj(name + "_remains");
		remains.AddComponent<destroy_after>().destroy_time = 5f;
		// Each barrel gets its own remains prefab, which is removed after 5 s.
		blast.destroy_prefab = Kit.Prefab(remains);
	}

	static void Bird()
	{
		// The bird starts at height 25 over the sea, and its clip names go both to the Animation
		// and to the script.
		GameObject bird = Obj("bird", null, new Vector3(0, 25, 80));
		Animation anim = bird.AddComponent<Animation>();
		string[] clips = { "bird_idle", "bird_fly", "bird_dive", "bird_grab", "bird_fly_away" };
		float[] lengths = { 1f, 1f, 1.5f, 1.5f, 2f };
		for (int i = 0; i < clips.Length; i++) anim.clips.Add(new AnimationState { name = clips[i], length = lengths[i] });
		bird_movement_1 movement = bird.AddComponent<bird_movement_1>();
		movement.animations = clips;
		movement.anim = anim;
	}

	// ================= helpers =================

	static int[] PerLevel(Func<int, int> value)
	{
		var values = new int[Levels + 1];
		// Slot 0 copies level 1's value. For number_of_waves, slot 0 is 1 and slots 1 to 6 are 1
		// as well.
		values[0] = value(1);
		for (int l = 1; l <= Levels; l++) values[l] = value(l);
		return values;
	}

	static GameObject Obj(string name, Transform parent, Vector3 localPosition, string tag = null)
	{
		GameObject go = Kit.Obj(name, parent, tag);
		// Set after parenting, so the position is relative to the parent; with no parent it is a
		// world position.
		go.transform.localPosition = localPosition;
		return go;
	}

	static Transform[] Points(string name, Transform parent, params Vector3[] positions)
	{
		var points = new Transform[positions.Length];
		// The points are named by index, for example "firing_0" to "firing_5".
		for (int i = 0; i < positions.Length; i++) points[i] = Obj(name + "_" + i, parent, positions[i]).transform;
		return points;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Inactive(GameObject go)
	{
		// Returns the same object so the call can sit inside an assignment.
		go.SetActive(false);
		return go;
	}
}
