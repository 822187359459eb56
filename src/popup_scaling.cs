/*
 * Scales an object from initial_scale_factor toward final_scale_factor along an AnimationCurve,
 * then activates next_obj once. With is_sound_depended, it plays hit_sound and times the pop to
 * the clip's length, spawning sound_end_effect when progress reaches 0.3. Start handles the first
 * run and OnEnable repeats the setup on later enables.
 */
using UnityEngine;
using UnityEngine.UI;

public class popup_scaling : MonoBehaviour
{
	public AnimationCurve curve;
	Vector3 targetToReach;
	Vector3 currentPosition;
	[HideInInspector]public float incrementStep;
	Transform thisTransform;
	
	[Range(0.0f, 1.0f)]public float speed = 1f;
	public bool QuickSlideOnEnable = true;
	public Vector3 quickSlideDistance = new Vector3(-200, 0, 0);
	bool first_time = true;
	public float instantiate_z_pos = -22.0f;
	public GameObject[] next_obj;
	bool once;
	bool effect_spawned;
	
	Vector3 start_scale;
	Vector3 final_scale;
	public float initial_scale_factor;
	public float final_scale_factor;
	
	public bool is_sound_depended;
	public AudioClip hit_sound;
	AudioSource sound_player;
	float sound_time;
	public GameObject sound_end_effect;
	
	void OnEnable()
	{
		// Start does the setup for the first enable, so OnEnable only acts from the second enable
		// on.
		if (first_time)
		{
			return;
		}
		
		once = false;
		effect_spawned = false;
		if(next_obj.Length != 0)
		{
			foreach(GameObject obj in next_obj)
			{
				obj.SetActive(false);
			}
		}
		
		thisTransform = GetComponent<Transform>();
		targetToReach = thisTransform.position;
		
		if(QuickSlideOnEnable)
		{
			transform.localScale = new Vector3(initial_scale_factor, initial_scale_factor, initial_scale_factor);
			incrementStep = 0;
			
			// When muted, sound_time keeps its last value, so a clip length stored earlier still
			// sets the timing.
			if(is_sound_depended && !GameManager1.isSoundMute)
			{
				sound_player = GetComponent<AudioSource>();
				sound_player.PlayOneShot(hit_sound, 1.0f);
				sound_time = hit_sound.length;
				once = false;
			}
		}
	}
	
	void Start()
	{
		first_time = false;
		once = false;
		if(next_obj.Length != 0)
		{
			foreach(GameObject obj in next_obj)
			{
				obj.SetActive(false);
			}
		}
		
		if(QuickSlideOnEnable)
		{
			transform.localScale = new Vector3(initial_scale_factor, initial_scale_factor, initial_scale_factor);
			incrementStep = 0;
			
			if(is_sound_depended && !GameManager1.isSoundMute)
			{
				sound_player = GetComponent<AudioSource>();
				sound_player.PlayOneShot(hit_sound, 1.0f);
				sound_time = hit_sound.length;
			}
		}
	}
	
	void Update()
	{
		// once keeps next_obj from being activated again until the next OnEnable.
		if(incrementStep >= 1.0f)
		{
			if(!once)
			{
				once = true;
				if(next_obj.Length != 0)
				{
					foreach(GameObject obj in next_obj)
					{
						obj.SetActive(true);
					}
				}
			}
			return;
		}
		
		// Near a full pause, deltaTime is about 0, so a fixed 0.03 per frame keeps the scale
		// moving.
		if(Time.timeScale <= 0.1f)
		{
			incrementStep += 0.03f;
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
		}
		
		// Progress is tied to the clip length, so the scale ends when the sound ends. For a 2 s
		// clip, the effect spawns at 0.3 after 0.6 s, and the scale finishes at 2 s. With no clip
		// length stored (sound muted at the first start), the pop runs at speed instead.
		if(is_sound_depended && sound_time > 0)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
			incrementStep += Time.deltaTime / sound_time;
			
			// effect_spawned is cleared in OnEnable, so the effect spawns once per showing.
			if(incrementStep >= 0.3f && !effect_spawned)
			{
				effect_spawned = true;
				Instantiate(sound_end_effect, new Vector3(transform.position.x, transform.position.y, instantiate_z_pos), Quaternion.identity);
			}
		}else{
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate(incrementStep));
			incrementStep += speed * Time.deltaTime;
		}
	}
}
