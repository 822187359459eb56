/*
 * Drives a turret's aiming feedback and firing. Each physics step it raycasts from the crosshair's
 * screen position and tints the crosshair red over enemy roots or green over anything else. Shoot
 * throttles by FireRate, plays particles and sound, raycasts again, routes damage by the hit
 * object's tag through SendMessage or BoatHealth, and spawns a player_bullet aimed at the hit
 * point. Start derives damage and magazine size from game_data upgrade levels. Each accepted shot
 * decrements AmmoIn. When AmmoIn reaches zero, ReloadGun hands off to the loader, and ReloadEnd
 * refills AmmoIn from Clip.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;



public class Crew_Turret_Controller : MonoBehaviour

{

	public Transform bullet_transform;

	public interactive_sound_player sound_player;

	public Transform MissileOuter;

	public GameObject player_bullet;

	public bool is_shooting = false;

	

	

	/// <summary>
	/// Set by start_lerping; once true, Update keeps easing the turret toward mouseWorldPosition
	/// every frame, and nothing in this class sets it back to false.
	/// </summary>
	private bool start_Lerping= false;

	private Vector3 mouseWorldPosition ;



/// <summary>
/// Minimum seconds between accepted Shoot calls, measured from timefire.
/// </summary>
public float FireRate = .12f;

/// <summary>
/// Start overwrites this with the upgraded magazine size, and ReloadEnd copies it back into AmmoIn.
/// </summary>
public int Clip = 30; //How many bullets in the gun

public int ClipSize = 30; //How big the clip can be

/// <summary>
/// Live round count that Shoot decrements; Start clamps it and then replaces it with the computed
/// magazine size.
/// </summary>
public int AmmoIn = 1; //Set to 1 to be changed later on script

public int AmmoPack = 90;//Reserve ammo

public int AmmoPackMax = 90;//maximum reserve ammo

	public ParticleSystem[] myParticles;

public GameObject muzzle;

public AudioClip fireLoop;

public AudioClip finishFiring;

public FlaK38_Gunner myGunner;

public GermanFlaK38_Loader myLoader;

public Camera NormalCamera;

public GameObject head_shot_obj;

public GameObject cross_hair;

public GameObject shoot_Btn;

public GameObject Reloading_Image;

public GameObject ingame_music;

 private AudioSource myAudio;

private float timefire;

/// <summary>
/// Field of view captured in Start, written back to the camera by SetActive.
/// </summary>
[HideInInspector]	public float fovTemp;

private float cooldowntime; //Stores when the last shot was fired

private Quaternion rotationTemp; //Placeholders for scope cancel

private Vector3 positionTemp;

/// <summary>
/// Counts shots that hit a blocker, hit an unrecognised tag, or were fired with an empty magazine.
/// </summary>
private int bullet_missed = 0;

 /// <summary>
 /// Makes alarm_enemies run only once per instance, on the first hit against an Enemy or
 /// enemy_soldier.
 /// </summary>
 private bool flag_alarmed = false;

private int clip_size_bullets = 0;

private int bullet_damage = 0;

#region awake start and set active

	 void Awake()

	{

		if (muzzle)

		{

			muzzle.SetActive(false);

		}

		rotationTemp = transform.localRotation; //Set rot temp

		positionTemp = transform.localPosition; //Set position temp



		bullet_missed = 0;

	}

	 void Start()

	 {

		if(GetComponent<AudioSource>())

		 	myAudio = GetComponent<AudioSource>();

		 if(NormalCamera)

			  fovTemp = NormalCamera.GetComponent<Camera>().fieldOfView;



		 if(AmmoIn > 1)

		 {

		 	AmmoIn = 1;

		 }

		 
		 
		 // Zero upgrade levels are raised to 1 so the formulas below never produce zero. For
		 // example, level 1 gives 40 damage and 100 rounds; level 2 gives 80 damage and 190
		 // rounds.
		 if(game_data.Instance.ist_clip_size == 0)

		 	game_data.Instance.ist_clip_size = 1;
												  

		if(game_data.Instance.ist_damage == 0)

		 	game_data.Instance.ist_damage = 1;												  

		bullet_damage = (game_data.Instance.ist_damage * 40);

		 clip_size_bullets = 10 + (game_data.Instance.ist_clip_size * 90);

		 // Clip is set to the same value so a reload refills to the upgraded size.
		 AmmoIn = clip_size_bullets;

		 Clip = AmmoIn;

	 }



	 /// <summary>
	 /// Restores the saved field of view on every toggle, whether activating or deactivating.
	 /// </summary>
	 public void SetActive(bool active)

	 {

		 this.gameObject.SetActive(active);

		 if (NormalCamera)

			 NormalCamera.GetComponent<Camera>().fieldOfView = fovTemp;

	 }

#endregion



void FixedUpdate()

{

	// Mask covering every layer except layer 9; the ray reaches 8000 units.
	int layerMask = 1 << 9;

	layerMask = ~layerMask;

	Vector3 point = Vector3.zero;

	

	// The crosshair's transform position is treated as a screen-pixel position.
	Ray ray = Camera.main.ScreenPointToRay(cross_hair.transform.position);



	RaycastHit hit;

	

	if(Physics.Raycast(ray.origin, ray.direction * 8000.0f, out hit, 8000.0f, layerMask))

	{

			point = hit.point;

			

			GameObject target =  hit.transform.gameObject;

			

			// Tests the root's tag so hits on child colliders still count; a ray that hits nothing
			// leaves the colour unchanged.
			if (target.transform.root.gameObject.tag == "enemy_soldier" ||  target.transform.root.gameObject.tag == "Enemy" || target.transform.root.gameObject.tag == "enemy_boat")

			{

			

				cross_hair.GetComponent<Image> ().color = Color.red;

			}

			else

			cross_hair.GetComponent<Image> ().color = Color.green;

	}

}

	

	

	

	/// <summary>
	/// Shows the muzzle object for 0.1 s per shot.
	/// </summary>
	private IEnumerator FlashMuzzle()

	{

		if (muzzle)

		{

			muzzle.SetActive(true);

		}

		yield return new WaitForSeconds(0.1f);

		if (muzzle)

		{

			muzzle.SetActive(false);

		}

	}





	

 void Update()

{

	// F sets is_shooting and nothing in this class clears it, so later Shoot calls keep firing.
	if (Input.GetKeyDown(KeyCode.F))

	{

		 is_shooting = true;

		 Shoot();

	}

	

	if(start_Lerping)

	{

		// Offsets the stored world point by -70 on x and +45 on y before aiming. Slerp with
		// deltaTime*4 eases toward it, covering a fraction of the remaining angle each frame.
		Quaternion targetRotation = Quaternion.LookRotation(new Vector3(mouseWorldPosition.x-70f, mouseWorldPosition.y+45, mouseWorldPosition.z) - transform.position); 

		 

		 transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 4.0f);

	}

}

	



/// <summary>
/// Stops the effects and plays finishFiring once unless muted; it does not change is_shooting.
/// </summary>
public void Stop_Shoot()

{

	foreach (ParticleSystem particle in myParticles)

	{

		particle.Stop();

	}





	if(!GameManager1.isSoundMute)

	{

		myAudio.clip = finishFiring;

		 myAudio.loop=false;

		 myAudio.Play();

	}





}



	public void Shoot()

	{

		// Example: after a shot at 5.00 s, calls are ignored until Time.time passes 5.12 s.
		if (Time.time > FireRate + timefire)

		{

			if(is_shooting)

		{

			foreach (ParticleSystem particle in myParticles)

			{

				particle.Play();

			}

			if(!GameManager1.isSoundMute)

			{

				myAudio.clip = fireLoop;

				myAudio.loop=false;

				myAudio.Play();

			}

			

			

			

			if (AmmoIn > 0)

			{

				StartCoroutine(FlashMuzzle());

				

				int layerMask = 1 << 9;

				  layerMask = ~layerMask;

				  

				  Vector3 point = Vector3.zero;

				  



				  Ray ray = Camera.main.ScreenPointToRay(cross_hair.transform.position);

				  RaycastHit hit;

				  GameObject target;

				  

				  if(Physics.Raycast(ray.origin, ray.direction * 8000.0f, out hit, 8000.0f, layerMask))

				  {

						point = hit.point;

						

						target =  hit.transform.gameObject;

				  }

				  else

				  {

					  target = null;

				  }

				

				  if(target != null)

				{

				  	float final_damage = 0;

				  	// Head hits deal bullet_damage+1000 to the root. Because target then becomes
				  	// the root, the tag chain below also runs on the root, so an Enemy root takes
				  	// regular damage as well and may trigger the alarm.
				  	if(target.tag == "head")

					{

				  		GameManager.headshots++;

						if (head_shot_obj != null)

						{

							

							// Retagging the collider stops the same head from counting as a
							// headshot again.
							target.tag = "Untagged";

							head_shot_obj.SetActive(true);

							GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage("play_head_shot");

						}

						else

						{

							Debug.Log("head shot blip is missing");

							

						}

					target = target.transform.root.gameObject;

					  final_damage = (bullet_damage + 1000);

				target.SendMessage("damage_is",final_damage);

						

						

				  	}

					



				if(target.tag == "blocker")

				{

					bullet_missed = bullet_missed +1;

					 

					

				}

				else

				if(target.tag == "distructable_obj")

				{

					target.SendMessage("dec_health");

					

				}

				else

				if(target.tag == "explosion_barrel")

				{

					target.SendMessage("explode_barrel");

					

					

				}

				else

				if(target.tag == "enemy_boat")

				{

					// Levels 1 and below use a fixed 150 damage instead of the upgraded value.
					if(GameManager.level_no <= 1)

					{

						final_damage = 150f;

						target.GetComponent<BoatHealth>().recieve_damage(final_damage);

					}

					else

					{

					target.GetComponent<BoatHealth>().recieve_damage(bullet_damage);

					}

				}

				else

				if(target.tag == "Enemy" || target.tag == "enemy_soldier")

				{

				

					final_damage = bullet_damage;

					if(GameManager.level_no <= 1)

					{

						

						final_damage = 150f;

						target.SendMessage("damage_is",final_damage);

					}

					else

					{

						target.SendMessage("damage_is",bullet_damage);

					}



					//alarm enemies on bullet hit

					if(!flag_alarmed)

					{

						flag_alarmed = true;

						alarm_enemies();

					}



				}

				 else

				 {

					bullet_missed = bullet_missed +1;

					  

					  if (GameObject.FindGameObjectWithTag ("interactive_sound") != null && bullet_missed != 1)

					  {

					  	Random.Range(0,2);

					  }

					}



					// Bullets spawn at MissileOuter. With a hit point, each axis gets ±0.35
					// jitter; otherwise the aim point is 150 units along the turret's forward
					// direction from the camera.
					player_bullet_mover bullet =

						Instantiate(player_bullet, MissileOuter.transform.position,Quaternion.identity).GetComponent<player_bullet_mover>();



						if(target != null)

							bullet.target_object = target;



						if(point != Vector3.zero)

				  			bullet.target = new Vector3(point.x + UnityEngine.Random.Range(-0.35f,0.35f), point.y+ UnityEngine.Random.Range(-0.35f,0.35f),point.z+ UnityEngine.Random.Range(-0.35f,0.35f));

						else

				  			bullet.target = Camera.main.transform.position + transform.forward * 150f;

				}

				else {

					bullet_missed = bullet_missed +1;

				}

					// Updated even when the magazine was empty, so dry shots also use up the
					// fire-rate interval.
					timefire = Time.time;

					cooldowntime = Time.time; //Set the cool down time to the current time

					//Counts down ammo

					AmmoIn -= 1;

					

					// For example, AmmoIn 1 drops to 0 on this shot, and reloading starts
					// immediately.
					if (AmmoIn > 0)

					{

					bullet_fired();	

						

					}

					else {

						ReloadGun();

					}

					bullet_fired();

				

			}	

			}

		}

		}



		/// <summary>
		/// Soldiers without a start_shooting handler are skipped silently; the music object
		/// receives track index 2.
		/// </summary>
		public void alarm_enemies()

	{

		foreach (GameObject current in GameObject.FindGameObjectsWithTag("enemy_soldier"))

		{

			current.SendMessage ("start_shooting", SendMessageOptions.DontRequireReceiver);

		}



		if(ingame_music != null)

		{

			ingame_music.SendMessage("change_music",2);

		}

	}

	



	 public void bullet_fired()

	{

	}



    /// <summary>
    /// Hides the crosshair while reloading; FixedUpdate still reads its transform.
    /// </summary>
    public void reloading_start_event()

	{

		cross_hair.SetActive (false);

	}



	public void reloding_end_event()

	{

		cross_hair.SetActive (true);

	}



	/// <summary>
	/// Converts the crosshair's screen position to a world point, passing the camera's world z as
	/// depth, and starts the easing in Update.
	/// </summary>
	public void start_lerping()

	{

		Vector3 mouseTarget = new Vector3(cross_hair.transform.position.x,cross_hair.transform.position.y,Camera.main.transform.position.z);

		mouseWorldPosition = Camera.main.ScreenToWorldPoint(mouseTarget);

		 

		start_Lerping = true;

	}

	

	 /// <summary>
	 /// Forwards rotation to the gunner and plays the machine sound if a machine_sound object
	 /// exists.
	 /// </summary>
	 public void RotateRight()

	 {

		 

		 	myGunner.MoveTurretRight();

		if(GameObject.FindGameObjectWithTag ("machine_sound") != null)

			GameObject.FindGameObjectWithTag ("machine_sound").SendMessage("play_machine_move");

	}



	 public void RotateLeft()

	 {

		 

		 myGunner.MoveTurretLeft();

		 if(GameObject.FindGameObjectWithTag ("machine_sound") != null)

			GameObject.FindGameObjectWithTag ("machine_sound").SendMessage("play_machine_move");

	 }



	 public void STOPMovement()

	 {

		 

		 myGunner.StopMoving();

		 if(GameObject.FindGameObjectWithTag ("machine_sound") != null)

			GameObject.FindGameObjectWithTag ("machine_sound").SendMessage("pause_machine_move");

	 }



	  /// <summary>
	  /// Hides the shoot button until ReloadEnd is called.
	  /// </summary>
	  public void ReloadGun()

	 {



	 	

	 	myLoader.ReloadGun();

	 	shoot_Btn.gameObject.SetActive(false);

		 Reloading_Image.SetActive(true);

	 }



	 public void ReloadEnd()

	 {

	 	 Reloading_Image.SetActive(false);

 		shoot_Btn.gameObject.SetActive(true);

 		 // Refills from Clip, the magazine size fixed in Start.
 		 AmmoIn = Clip;

	 }

}
