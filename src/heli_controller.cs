/*
 * Flies a helicopter toward one of the heli_dest_pos transforms, then turns to face the player and
 * tells its weapon to start firing. The destination index comes from my_spawn_id, which the
 * spawner sends right after Instantiate and therefore before Start runs. A missing or out-of-range
 * id falls back to a random point. damage_is and explode both mark it destroyed once and increment
 * GameManager.heli_destroyed.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour {

	Transform player;
	float damping = 0.9f;

	int speed = 20;         //speed of approaching to target..

	int my_pos_id = -1;

	public GameObject Destroyed_Heli_Prefab;

	bool flying;             // check while  ...

	bool start_moving = false;

	int counter;      // teleporting counter, check for flaying state..

	int frame_counter;      // check  for start_moving


	bool need_rotation = false;

	bool is_destroyed = false;  
	int total_health = 6;

	Transform dest_target;     

	void Start () {
		
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		class_of_trans dest_points = GameObject.FindGameObjectWithTag ("heli_dest_pos").GetComponent<class_of_trans> ();

		int rand_pt;
		if (my_pos_id == -1 || my_pos_id >= dest_points.trasn.Length)
			rand_pt = Random.Range (0, dest_points.trasn.Length);
		else
			rand_pt = my_pos_id;
				
		
		dest_target = dest_points.trasn [rand_pt];

		flying = true;

		total_health = 6;

	}  // end of start..

	void Update () {

		if (flying) {
			Quaternion targetRotation = Quaternion.LookRotation (dest_target.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, 0.03f);
			transform.Translate (Vector3.forward * speed  * Time.deltaTime);

			need_rotation = true;
		} else {

			if (need_rotation) {

				Quaternion targetRotation = Quaternion.LookRotation (player.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, 0.06f);

				// A dot product above 0.5 means the player lies within about 60 degrees of the
				// nose; the helicopter then snaps to face the player, and clearing need_rotation
				// makes the start_firing message go out only once.
				if (Vector3.Dot ((player.position - transform.position).normalized, transform.forward) > 0.5f) {
					transform.LookAt (player.position);
					need_rotation = false;

					if (weapon != null) {
						start_moving = true;
						weapon.SendMessage ("start_firing");
						start_moving = true;
					}

				}
			}

		}

		counter++;
		// Arrival is ignored for the first six frames; after that, flying stops once the
		// helicopter is within 2 units of the destination.
		if (counter > 6 && Vector3.Distance (transform.position, dest_target.position) < 2.0f) {
			flying = false;
		}

	}  //end of update..


	public void explode() {

		if (!is_destroyed) {
			is_destroyed = true;
			GameManager.heli_destroyed++;

			Destroy (this.gameObject);
		}
	}

	#region sound_stuff

	public void damage_is(int damage_amount){

		if (is_destroyed == true)
			return;

		total_health -= damage_amount;


		// Health starts at 6 and must drop below zero, so seven hits of 1 damage destroy it;
		// explode skips both the effects and the wreck.
		if (total_health < 0 && is_destroyed == false) {

			is_destroyed = true;
			GameManager.heli_destroyed++;

			if (air_strike_explosion != null)
				Instantiate (air_strike_explosion, transform.position, Quaternion.identity);

			if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_explosion_ship");

			}

			Instantiate (Destroyed_Heli_Prefab, transform.position, transform.rotation);
			Destroy (this.gameObject);
		}

	} // end of method

	#endregion

	public void my_spawn_id(int id) {
		my_pos_id = id;
	}

	public GameObject weapon, air_strike_explosion;

} // end of class.
