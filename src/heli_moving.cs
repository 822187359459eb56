using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wanders between random child points of the container while always facing the player.
/// </summary>
public class heli_moving : MonoBehaviour {

	 Transform[] way_points;
	 int current_pt = -1;
	 float speed = 8;

	 GameObject player;

	 Vector3 current_target;

	 float damping = 0.9f;

	bool is_moving;

	bool is_effect_called = false;

	// instead of checking the equality, check by diviation..
	int frame_counter;
	Vector3 final_target;

	void Start () {
		
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}

		get_trans_container ();

		StartCoroutine (next_pt ());

	} // end of start..

	void Update () {

		if (is_moving) {
			Quaternion targetRotation = Quaternion.LookRotation (player.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * damping);

			transform.position = Vector3.MoveTowards (transform.position, current_target, speed * Time.deltaTime);  // means if same position..

			// cover the matter of not being equal position..
			frame_counter++;
			// Every fifth frame, arrival within 3.3 units counts. Other frames need exact arrival.
			if (frame_counter >= 5) {
				frame_counter = 0;

				if (Vector3.Distance (transform.position, current_target) <= 3.3f) {        // covering the matter by diviation < 0.01...
					is_moving = false;
					StartCoroutine (next_pt ());
				}
			} else {
				if (transform.position == current_target) {       // covering the matter by the parfect equality..
					is_moving = false;
					StartCoroutine (next_pt ());
				}
			}
		}
	} // end of the update..



	IEnumerator next_pt()
	{
		// Pauses one second at each point.
		yield return new WaitForSeconds (1.0f);

		int new_pt;
		do {
			// GetComponentsInChildren includes the container itself at index 0, and starting at 1
			// skips it. At least two child points are needed, or this loop never ends.
			new_pt = Random.Range (1, way_points.Length);
			if (new_pt >= way_points.Length)
				new_pt = 0;
		} while(new_pt == current_pt);

		current_pt = new_pt;
		current_target = way_points [current_pt].position;

		is_moving = true;

	} // end of the method..

	public void get_trans_container()
	{
		if (GameObject.FindGameObjectWithTag ("heli_moving_container") != null)
			way_points = GameObject.FindGameObjectWithTag ("heli_moving_container").GetComponentsInChildren<Transform> ();
		else
			Debug.Log ("Heli Container Could not found");

	}  // end of the method..


}   // end of the class...
