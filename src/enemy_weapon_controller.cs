/*
 * Aims at the tagged player and fires bullet or rocket prefabs at it. Update does nothing while
 * the in-game GUI mode is nonzero. It waits until the root object comes within min_distance, or
 * until start_firing is called, and then calls shoot every frame. shoot limits itself with
 * fire_rate. When has_rocket is set, Start and can_fire_change flip a coin between bullet mode and
 * rocket mode, swapping fire_rate between the inspector value and 3 seconds.
 */
using UnityEngine;

public class enemy_weapon_controller : MonoBehaviour {


	/// <summary>
	/// Minimum seconds between shots; with has_rocket it is overwritten by whichever mode the coin
	/// picks.
	/// </summary>
	public float fire_rate = 0.04f;

	Transform player;
	Transform player_pos;
	int counter = 0;

	public bool can_fire = false;
	float next_fire_time = 0;

	bool fire_rocket_on = false;
	float simple_fire_rate;
	float rocket_fire_rate;

	public float min_distance;

	// check for 10th fire to chage the fire
	int number_of_fire = 0;

	InGameGUI gui_script;

	void Start () {
		
		player = GameObject.FindGameObjectWithTag ("Player").transform;
        
        player_pos = player.transform;
		 

		// for rocket giving the chance..
		if (has_rocket) {
			simple_fire_rate = fire_rate;
			rocket_fire_rate = 3f;

			// Random.Range with int arguments excludes the upper bound, so this yields 0 or 1, an
			// even chance of each mode.
			switch (Random.Range (0, 2)) {
			case 0:
				{
					fire_rocket_on = false;
					fire_rate = simple_fire_rate;
					break;
				}
			case 1:
				{
					fire_rocket_on = true;
					fire_rate = rocket_fire_rate;
					break;
				}
			}
		}


		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();

	} // end of the Start..


	void Update () {

		// to stop normal spawning arc the mod of walkign is on..
		if (gui_script.Mode != 0)
			return;
		
		transform.LookAt (player_pos);

		if (!can_fire) {

			counter++;

			// Distance is tested only on every fifth frame; once can_fire is true it is never
			// cleared here, so firing continues even if the player moves away.
			if (counter == 5) {   // to check for every 2 seconds  = 5
				counter = 0;

				if (Vector3.Distance (player.transform.position, this.transform.root.gameObject.transform.position) < min_distance)
					can_fire = true;

			}
		} else {
			shoot ();
		}

	} // end of the update..

	#region shooting stuff..

	public GameObject bullet_prefab;

	public Transform[] bullet_pos;
	public bool has_rocket = false;
	public GameObject rocket_prefab;

	public void shoot(){

		enemy_bullet_mover bullet_script;

		if (!has_rocket) {
			// Example: with fire_rate 0.04 and the last shot at 10.00, the next shot waits until
			// Time.time exceeds 10.04.
			if (Time.time > (next_fire_time + fire_rate)) {
				next_fire_time = Time.time;

				bullet_script = Instantiate (bullet_prefab, bullet_pos [Random.Range (0, bullet_pos.Length)].position, Quaternion.identity).GetComponent<enemy_bullet_mover> ();

				// Integer Random.Range(-1, 1) gives only -1 or 0, so each offset axis of the aim
				// point shifts by minus one unit or not at all.
				bullet_script.target = new Vector3 (player_pos.position.x + Random.Range (-1, 1), player_pos.position.y +  Random.Range (-1, 1), player_pos.position.z);
			}
		} else {
			if (fire_rocket_on == false) {
				if (Time.time > (next_fire_time + fire_rate)) {
					
					next_fire_time = Time.time;

					bullet_script = Instantiate (bullet_prefab, bullet_pos [Random.Range (0, bullet_pos.Length)].position, Quaternion.identity).GetComponent<enemy_bullet_mover> ();

					bullet_script.target = new Vector3 (player_pos.position.x , player_pos.position.y + Random.Range (-1, 1), player_pos.position.z);

					number_of_fire++;
					// Bullet mode re-rolls the mode after 50 shots; rocket mode below passes 1, so
					// it re-rolls after every rocket.
					can_fire_change (50);
				
					bullet_counter++;
					if (bullet_counter == 1)
						Camera.main.SendMessage ("play_under_heavy_fire", SendMessageOptions.DontRequireReceiver);
				
					}
				} else {
				if (Time.time > (next_fire_time + fire_rate)) {
					next_fire_time = Time.time;

					GameObject rocket = Instantiate (rocket_prefab, bullet_pos [Random.Range (0, bullet_pos.Length)].position, Quaternion.identity);

					bullet_script = rocket.GetComponent<enemy_bullet_mover> ();

                  bullet_script.target = new Vector3 (player_pos.position.x, player_pos.position.y + Random.Range (-1, 1), player_pos.position.z);


					rocket.transform.LookAt (bullet_script.target);

					number_of_fire++;
					can_fire_change (1);
				}
			}
		} // end of else...

	} // end of shoot..

	public void start_firing(){
		can_fire = true;
	}


	int bullet_counter = 0;
	public void can_fire_change(int max){
		if (number_of_fire >= max) {
			number_of_fire = 0;

			switch (Random.Range (0, 2)) {
			case 0: {
					fire_rocket_on = false;
					fire_rate = simple_fire_rate;
					break;
				}
			case 1:
				{
					fire_rocket_on = true;
					fire_rate = rocket_fire_rate;
					break;
				}
			}
		}
	} // end of call..

	#endregion
} // end of the class..
