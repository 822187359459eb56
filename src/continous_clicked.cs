/*
 * Turns a UI button into a hold-to-fire control: each frame it is held, it calls shoot_pressed on
 * the FPSInputController that Start finds on the object tagged Player.
 */
using UnityEngine;
using UnityEngine.UI;

public class continous_clicked : Button
{

	public FPSInputController input_controller_script;
	GameObject player;
	bool _once;
	  
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");

		if(player != null){
			input_controller_script = player.GetComponent<FPSInputController> ();
		}else{
			Debug.Log ("Player object is not found");
		}
	}

	void Update ()
	{
		// This is polled every frame, so firing repeats for as long as the button stays down
		// rather than once per click.
		if (this.IsPressed ()) {
			on_press ();
		}	
	}

	public void on_press ()
	{
		if (input_controller_script != null) {
			input_controller_script.shoot_pressed ();
		} else {
			Debug.Log ("FPSInputController.cs is not found on player");
		}
	}
}
