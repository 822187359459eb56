using UnityEngine;



/// <summary>
/// Spawns boat waves with one soldier per boat, and adds helis and humvees as each wave finishes.
/// level_no picks the entry from every per-level array below.
/// </summary>
public class enemy_spawner : MonoBehaviour {      // total global rockets max.. ii.e no of rockets the player wo'nt exceeded
	/// <summary>
	/// Static so other scripts can read it. Awake sets it to the level's helis plus humvees, plus
	/// any saved missiles.
	/// </summary>
	public static int max_rockets;


	public GameObject boat_prefab;
	public int[] number_of_waves;        // max no of waves..

	public GameObject enemy_soldier_prefab;
	int min_enemies;

	array_start_pos start_positions_script;      //script to get position of trans array..


	int counter;


	bool can_gen_enemies;      // toogle check..
	int number_to_generate;    // no of enemies to generate..

	int start_rand;        // ranomly strting at which position..
	int max_start_pos;

	[HideInInspector]
	public bool waves_completed;    // marks the end of all waves..
	public int current_wave = 0, max_waves;    // max_waves is the maximum no of waves per level..


	int level_no;      // no of wave no..

	#region humvee_stuff..

	public GameObject humvee_prefab;
	public int[] number_of_humvees;      // max no of humvee..

	class_of_trans start_pos_script;      // getting spawn pos for humvee..
	int max_humvee_start_pos;

	int humvee_rand_pos;

	int humvee_generated = 0;

	#endregion

	#region heli stuff..
	public int[] number_of_helis;

	class_of_trans heli_start_pos;
	int max_heli_start_pos, ran_heli_start_pos;

	int heli_generated = 0;

	public GameObject heli_prefab;
	#endregion


	#region drone stuff..
	public GameObject drone_prefab;
	public int[] number_of_drone;      // max no of drones..

	class_of_trans drone_start_pos;
	int max_drone_start_pos, ran_drone_start_pos;

	int drone_generated = 0;
	#endregion

	public int[] max_number_of_waves;
	int max_of_wave;        // maximum number of waves..

	InGameGUI gui_script;


	private void Awake() {
		level_no = GameManager.level_no;

		// for testing purpose...
		if (level_no == 0)
			level_no = 1;
	
		// settign max rockets for the gameplay...
		if (level_no < number_of_helis.Length && level_no < number_of_humvees.Length) {
			// One rocket per heli and per humvee. For example, 2 helis and 3 humvees give 5 before
			// saved missiles are added.
			max_rockets = number_of_helis [level_no] + number_of_humvees [level_no];
		} else {
			max_rockets = 3;
			Debug.Log ("problem is with the level number and array in enemy_spawner");
		}


		// Seeds the key so the read below starts from zero on a first run.
		if (!PlayerPrefs.HasKey ("saved_missiles"))
			PlayerPrefs.SetInt ("saved_missiles", 0);


		if (GameObject.FindGameObjectWithTag ("ingamegui") != null) {
			gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
			// The GUI gets the level total before saved missiles are added, so it shows only this
			// level's rockets.
			gui_script.total_level_rockets = max_rockets;
		} else {
			Debug.Log ("enemy spawner::: issue in finding ingamegui script");
		}

		// adding the sparing missiles with the max_rockets..
		max_rockets = PlayerPrefs.GetInt ("saved_missiles", 0) + max_rockets;

	} // end of the method Awake..

	// Use this for initialization
	void Start () {
		waves_completed = false;

		can_gen_enemies = false;

		start_positions_script = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos> ();
		max_start_pos = start_positions_script.array_enemy_pos.Length; 

		// level_no must be a valid index into number_of_waves here.
		max_waves = number_of_waves [level_no];
		current_wave = 0;



		#region humvee spawn positions acquiring..

		start_pos_script = GameObject.FindGameObjectWithTag ("humvee_spawn_pos").GetComponent<class_of_trans> ();
		max_humvee_start_pos = start_pos_script.trasn.Length;

		// Random first slot. Later humvees take the following slots in order, wrapping to 0.
		humvee_rand_pos = Random.Range (0, max_humvee_start_pos);

		#endregion

		#region heli spawn positions for acquring..

		heli_start_pos = GameObject.FindGameObjectWithTag ("heli_spawn_pos").GetComponent<class_of_trans> ();
		max_heli_start_pos = heli_start_pos.trasn.Length;

		ran_heli_start_pos = Random.Range (0, max_heli_start_pos);

		#endregion

		#region drone spawn positions for acquring..

		drone_start_pos = GameObject.FindGameObjectWithTag ("drone_spawn_pos").GetComponent<class_of_trans> ();
		max_drone_start_pos = drone_start_pos.trasn.Length;

		#endregion

		// declaring the max no of wave for this level..

		if (level_no < max_number_of_waves.Length && level_no > 0) {
			// Upper bound on soldiers per wave. The integer Random.Range excludes its top, and the
			// fallback yields 10 to 14.
			max_of_wave = max_number_of_waves [level_no];	//max_of_wave will get the max no of waves to be launched at a time..

		} else {
			max_of_wave = Random.Range (10, 15);
			Debug.Log ("maximum number of waves is not defined in aray");	
		}
	}


	// Update is called once per frame
	void Update () {

		// destroy after reaching the max wav
		if (current_wave >= max_waves) {
			

			// The GameManager flag is set on the first frame after the last wave. After that,
			// Update returns at once.
			if (!waves_completed)
				GameManager.waves_completed = true;
			
			waves_completed = true;

			return;
		}
	    
	

		if (!can_gen_enemies) {
			// Counts frames, not time. Once it reaches 5 the scene scan runs every frame, because
			// counter is never reset.
			counter++;

			if (counter >= 5) {

				// count no of enemies in th scene..
				GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy_soldier");
				GameObject[] enemy_ships = GameObject.FindGameObjectsWithTag ("enemy_boat");

				// A new wave starts only when the soldiers and boats still in the scene number at
				// most min_enemies.
				if (enemies.Length + enemy_ships.Length <= min_enemies) {    // this is to check with all kind of enemies.

					// Range(1, max_of_wave) gives 1 to max_of_wave-1, then the clamp forces 2..10.
					// For example, max_of_wave 15 gives 2..10.
					number_to_generate = Random.Range (1, max_of_wave); 
					number_to_generate = Mathf.Clamp (number_to_generate, 2, 10); // current limit is 10, setting for just tempoaray..

					start_rand = Random.Range (0, max_start_pos);
					start_rand = 0;   // temporary staticaly done..

					// From here one boat and one soldier spawn per frame until number_to_generate
					// reaches 0.
					can_gen_enemies = true;

					if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
						GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_wave_sound");
					}

				}

			}

		} else {

			if (number_to_generate > 0) {

				BoatPositions boat_pos_scr = GameObject.FindGameObjectWithTag ("boat_positions").GetComponent<BoatPositions> ();
				int ran_pos = Random.Range (0, boat_pos_scr.boat_spwan_positions.Length);

				// Moves the shared start slot onto the chosen boat spawn point, so the soldier
				// appears on its boat.
				start_positions_script.array_enemy_pos [start_rand].position = boat_pos_scr.boat_spwan_positions [ran_pos].transform.position;

				GameObject boat = Instantiate (boat_prefab, boat_pos_scr.boat_spwan_positions[ran_pos].transform.position, Quaternion.identity);

				GameObject soldier = Instantiate (enemy_soldier_prefab, start_positions_script.array_enemy_pos [start_rand].position, Quaternion.identity);

	
				// Only soldiers whose BaseScript is active get attached to the boat.
				if (soldier.GetComponent<ParagonAI.BaseScript> () != null && (soldier.GetComponent<ParagonAI.BaseScript> ().isActiveAndEnabled))
					soldier.SendMessage ("setTransforminBoat", boat.transform);
				
				// Boat spawn and destination share index ran_pos, so both BoatPositions arrays
				// must be the same length.
				boat.SendMessage ("SetDestination", boat_pos_scr.boat_dest_positions [ran_pos]);

				soldier.SendMessage ("start_shooting", SendMessageOptions.DontRequireReceiver);
				// No DontRequireReceiver here, so Unity logs an error if the soldier lacks
				// my_spawn_id.
				soldier.SendMessage ("my_spawn_id",start_rand);

				start_rand++;
				number_to_generate--;

				// Wraps so start_rand stays a valid index into array_enemy_pos.
				if (start_rand >= max_start_pos)
					start_rand = 0;
			} else {
				can_gen_enemies = false;

				// A wave counts as done once its last soldier is spawned, not when its enemies
				// die.
				current_wave++;

				// Each finished wave adds at most one heli and one humvee while the level's quota
				// lasts.
				if (heli_generated < number_of_helis [level_no]) {
					make_heli ();
					heli_generated++;
				}

				if (humvee_generated < number_of_humvees [level_no]) {
					make_humvee ();
					humvee_generated++;
				}

				if (current_wave >= max_waves) {	// also spaw humvee , cover sofar not generated..
					GameManager.waves_completed = true;

					// After the last wave, every remaining heli and humvee is spawned at once.
					while (humvee_generated < number_of_humvees [level_no]) {
						make_humvee ();
						humvee_generated++;
					}
					while (heli_generated < number_of_helis [level_no]) {
						make_heli ();
						heli_generated++;
					}
				}

			}
		} // end of else...

	}  // end of update....


	/// <summary>
	/// Does nothing without a prefab. Each call uses the next spawn slot, and that slot becomes the
	/// humvee's destination id.
	/// </summary>
	public void make_humvee(){

		if(humvee_prefab != null){
			GameObject humvee = Instantiate(humvee_prefab, start_pos_script.trasn [humvee_rand_pos].position, Quaternion.identity);
			humvee.SendMessage ("set_spawn_id", humvee_rand_pos);

			humvee_rand_pos++;
			if (humvee_rand_pos >= max_humvee_start_pos)
				humvee_rand_pos = 0;
		} 

	}  // end of method..


	public void make_heli(){
		if (heli_prefab != null) {
			GameObject heli = Instantiate (heli_prefab, heli_start_pos.trasn [ran_heli_start_pos].position, Quaternion.identity);
			heli.SendMessage ("my_spawn_id", ran_heli_start_pos);

			ran_heli_start_pos++;
			if(ran_heli_start_pos >= max_heli_start_pos)
				ran_heli_start_pos = 0;

		}
	}



	public void make_drone(){

		if (drone_prefab != null) {
			GameObject drone = Instantiate (drone_prefab, drone_start_pos.trasn [ran_drone_start_pos].position, Quaternion.identity);
			drone.SendMessage ("my_spawn_id", ran_drone_start_pos);

			ran_drone_start_pos++;
			if(ran_drone_start_pos >= max_drone_start_pos)
				ran_drone_start_pos = 0;
		}

	}


	/// <summary>
	/// Schedules humvee i at i*10 seconds: 10, 20, 30 and so on.
	/// </summary>
	public void invoke_humvees(){     // this is not using  by coundt spawning code
		humvee_rand_pos = Random.Range (0, max_humvee_start_pos);

		if (number_of_humvees [level_no] > 0) {
			for (int i = 1; i <= number_of_humvees[level_no]; i++) {
				Invoke ("make_humvee", (i*10));
			}
		}
	}

	/// <summary>
	/// Helis arrive every 12 seconds: 12, 24 and so on.
	/// </summary>
	public void invoke_heli(){
		for (int i = 1; i <= number_of_helis [level_no]; i++) {
			Invoke ("make_heli", (i * 12));
		}
	}

	public void invoke_drone(){
		for (int i = 1; i <= number_of_drone [level_no]; i++) {
			Invoke ("make_drone", (i * 12));
		}
	}

}  // enf of the class..
