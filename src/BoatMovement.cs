using UnityEngine;

// this script is to do the Following:--

// move the boats to point of conqur
// controll the abilitie of boats to see & attack
// collide enemies on thair requierd paths

public class BoatMovement : MonoBehaviour {
	

	public float speed = 3.0f;      // speed of the ship..
	public float damping = 1.0f;      // for smothoness..

	private bool move;

	private Transform destination;        // transform on which boat has to move..

	[HideInInspector]
	public float damage_to_receive;

	void Start () {
		damage_to_receive = 0.1f;
	}


	// this method will be called by spawn  boat to move to specific position..
	public void SetDestination(Transform dest)
	{
		// The spawner sends this right after instantiation. Update reads destination only while
		// move is true.
		destination = dest;
		move = true;   // moving to destination start..
	}


	public float CalculateDamage(){
		return damage_to_receive;
	}

	void Update () {

		if (move == true) {

			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, destination.transform.position, step);

			// Determine which direction to rotate towards
			Quaternion targetRotation = Quaternion.LookRotation(destination.position - transform.position);

			// Smoothly rotate towards the target point.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * damping);

			float distance = Vector3.Distance (transform.position, destination.position);


			if (distance <= 50) {
				// Damage grows as the boat nears. At distance 50 it is 0.2, at 10 it is 1, and at
				// 2 it is 5.
				damage_to_receive = 10.0f / distance;
			}

			// this code is to trig the fire driection mechanics..
			if (distance <= 1.0f) {

				// if the target is reached..
				move = false;

				// detach my childs, last first, so unparenting does not shift the ones still to visit
				for(int i = this.gameObject.transform.childCount - 1; i >= 0; i--) {
					// On arrival within 1 unit, soldier children are unparented and their AI and
					// guns are enabled.
					GameObject my_child = this.gameObject.transform.GetChild (i).gameObject;

					if (my_child.CompareTag ("enemy_soldier")) {
						my_child.transform.parent = null;

						if (my_child.GetComponent<enemy_attacking_1> () != null)
							my_child.GetComponent<enemy_attacking_1> ().enabled = true;

						// Every soldier child must carry GunScript.
						my_child.GetComponent<ParagonAI.GunScript> ().enabled = true;

						// trig their shooting position
						GameObject.FindGameObjectWithTag ("patrol_pos").GetComponent<dest_positions> ().get_random_position ();

					}

				}  // end of the outer loop...

				// The boat must carry enemy_boat_attacking.
				GetComponent<enemy_boat_attacking> ().enabled = true;


			}
		}
	}  // end of the update..

} // end of the class...
