using UnityEngine;

public class BoatHealth : MonoBehaviour {

	private float health = 100.0f;      // check the health and destory..
	public GameObject explosion;

	private float min_explode_distance = 2;       // check this for blast radius of boats..
	private float max_explode_distance = 5;


	public GameObject destory_boat;  

	void Start () {
		// Overrides the field initializer, so boats start at 700.
		health = 700.0f;
	}


	public void recieve_damage (float damage) {
		health -= damage;

		// Destroyed at zero or below.
		if (health <= 0)
			Do_Destroy ();
	}


	public void Do_Destroy()
	{
		Instantiate (explosion, this.transform.position, Quaternion.identity);
		
		// The main camera must carry RFX4_CameraShake.
		Camera.main.GetComponent<RFX4_CameraShake>().enabled = true;


		Instantiate (destory_boat, this.transform.position, Quaternion.identity);

		if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
			GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_explosion_ship");

		}

		Destroy (this.gameObject);

	}  // end of the method....  
} // end of the class..
