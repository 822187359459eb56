/*
 * Flies a projectile straight at target at 500 units per second and removes it on arrival or after
 * 2 seconds. On arrival, a rocket that hit a blocker or an explosion_barrel spawns an explosion
 * and reports rocket_hit once to the object tagged rocket_damage_controller. A non-rocket bullet
 * that hit a wall or the ground spawns hit particles.
 */
using UnityEngine;

public class player_bullet_mover: MonoBehaviour {

	[HideInInspector]
	public Vector3 target;
	[HideInInspector]
	public GameObject target_object;

	[HideInInspector]
	public float damage_is;

	private player_damage_controller player_damage_script;


	public bool is_rocket;

	public GameObject explosion;
	public GameObject ground_hit_particles;

	//called once for rocket hits
	private bool rocket_hit_sent ;

	// Use this for initialization
	void Start () 
	{


		player_damage_script = FindObjectOfType(typeof(player_damage_controller)) as player_damage_controller;


		// A zero target is treated as having no target, and the projectile is removed.
		if(target == Vector3.zero)
		{
			Destroy(this.gameObject);
		}

		Destroy(this.gameObject , 2f);

		transform.LookAt(target);
		
	}


	private float max_explode_distance = 15f;
	private float min_explode_distance = 6f;

	// Update is called once per frame
	void Update () 
	{
		// Exact equality works because MoveTowards lands exactly on target once the remaining
		// distance fits within one step.
		if(transform.position == target)
		{

			
			if( is_rocket)
			{

				if(target_object != null)
				{
					if(target_object.tag == "blocker" || target_object.tag == "explosion_barrel")
					{
						Instantiate(explosion , transform.position , Quaternion.identity);

						if(!rocket_hit_sent)
						{
							rocket_hit_sent = true;
							GameObject.FindGameObjectWithTag("rocket_damage_controller").SendMessage("rocket_hit" , transform);
						}
					}
					else if(target_object.tag == "Enemy")
					{


					}
					else if(target_object.tag == "enemy_soldier")
					{
						
					}
				}

			}		
			else
			{			
				if(target_object != null)
				{
					if(target_object.tag == "Enemy")
					{

					}
					else if(target_object.tag == "enemy_soldier")
					{

					}
					else if(target_object.tag == "wall" || target_object.tag == "ground")
					{

						Instantiate(ground_hit_particles , transform.position , Quaternion.identity);

					}
					else if (target_object.tag == "explosion_barrel")
					{
						
					}
				}		
			}


			// Destroy is deferred to the end of the frame, so the move below still runs this
			// frame.
			Destroy(this.gameObject);
		}


		// At 60 fps, each step covers about 8.3 units.
		transform.position = Vector3.MoveTowards(transform.position , target , 500 * Time.deltaTime);

	}
}
