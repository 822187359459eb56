/*
 * Drives a humvee over the nav mesh to one of the humvee_end_pos points and, on stopping near it,
 * tells its weapon to start firing. set_spawn_id, sent by the spawner right after Instantiate,
 * arrives before Start and picks the end point with the same index; otherwise a random one is
 * used. Damage and explode share the is_destroyed flag, so GameManager.humvee_destroyed is counted
 * once per vehicle.
 */
using UnityEngine;
using UnityEngine.AI;


public class humvee_controller : MonoBehaviour {


	class_of_trans start_pos_script, end_pos_script;

	NavMeshAgent agent;

	int max_start_pos, max_end_pos;

	bool is_moving = false;

	Vector3 target_point;

	int counter;    // to check for every 4sec

	float stopping_distance;

	bool is_destroyed;

	int total_health = 100;  
	 
	int my_pos_id = -1;


	void Start () {

		is_destroyed = false;

		start_pos_script = GameObject.FindGameObjectWithTag ("humvee_spawn_pos").GetComponent<class_of_trans> ();
		end_pos_script = GameObject.FindGameObjectWithTag ("humvee_end_pos").GetComponent<class_of_trans> ();

		max_start_pos = start_pos_script.trasn.Length;
		max_end_pos = end_pos_script.trasn.Length;

		agent = this.gameObject.GetComponent<NavMeshAgent> ();

		int end_index; 
		if (my_pos_id == -1 || my_pos_id >= max_end_pos)
			end_index= Random.Range (0, max_end_pos);
		else
			end_index = my_pos_id;

		agent.SetDestination (end_pos_script.trasn [end_index].position);
		target_point = end_pos_script.trasn [end_index].position;

		// Speed is a random float from 7 to 9; stopping_distance uses the int overload, giving a
		// whole number from 5 to 14.
		agent.speed = Random.Range (7f, 9f);

		is_moving = true;

		stopping_distance = Random.Range (5, 15);

	} // end of the Start..

	void Update(){

		if (is_moving) {
			counter++;
			// The distance test runs once every fifth frame while moving.
			if (counter == 5) {
				counter = 0;     // to check for every sec.

				if (Vector3.Distance (transform.position, target_point) <= stopping_distance) {   // greater is earlier stopping ...
					agent.Stop ();

					is_moving = false;

					// enemies shooting call..
					if (weapon != null)
						weapon.SendMessage ("start_firing");

				}
			}

		}
	} // end of the Update...

	public void explode(){

		if (!is_destroyed) {
			is_destroyed = true;
			GameManager.humvee_destroyed++;

			if (destroyed_car != null) {

				GameObject car_wreck = Instantiate (destroyed_car, transform.position, Quaternion.identity);
				car_wreck.transform.localEulerAngles = transform.localEulerAngles;

				Destroy (this.gameObject);
			}
			else
				Destroy (this.gameObject);
		}

	} // end of explode..

	#region sounds  stuf..
	public void damage_is(int damage_amount){

		if (is_destroyed == true)
			return;

		total_health -= damage_amount;


		// With 100 health and a strict below-zero test, cumulative damage of 101 is needed; both
		// branches spawn the air strike effect, and only the first leaves a wreck with the
		// humvee's rotation.
		if (total_health < 0 && is_destroyed == false) {

			is_destroyed = true;
			GameManager.humvee_destroyed++;


			if (destroyed_car != null) {

				GameObject car_wreck = Instantiate (destroyed_car, transform.position, Quaternion.identity);
				car_wreck.transform.localEulerAngles = transform.localEulerAngles;


				if (air_strike_explosion != null)
					Instantiate (air_strike_explosion, transform.position, Quaternion.identity);


				Destroy (this.gameObject);
			} else {

				if (air_strike_explosion != null)
					Instantiate (air_strike_explosion, transform.position, Quaternion.identity);

				Destroy (this.gameObject);
			}
		}

	} // end of method

	#endregion

	public void set_spawn_id(int id) {
		my_pos_id = id;
	}

	public GameObject weapon, destroyed_car, air_strike_explosion;
}   // end of the class..
