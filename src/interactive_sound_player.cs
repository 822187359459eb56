using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class interactive_sound_player : MonoBehaviour {

	public AudioSource audio_player;//object that is represent in the unity as a audio source for playing audio
	public GameManager game_manager;//scripts to get information about game

	// Preparing sounds

	//avaiable sound list to play
	public AudioClip bullet_sound;//bullet travelling sound
	public AudioClip rocket_sound;//rocket

	public AudioClip explosion_ship;//boss destroyed

	public AudioClip[] mans_left; // desrioy 2 enemy then when 6 indivisuals left we play it
	public AudioClip[] dont_waste_bullet;//low ammo
	public AudioClip[] golden_bullet;//headshot
	public AudioClip head_shot; // clean headshot

	public AudioClip[] kill_them_all; // some destroyed
	public AudioClip looser;//game over
	public AudioClip[] mission_accom; // last enemy destroyed
	public AudioClip open_fire;//1st time engage
	public AudioClip random_military_sound;//after 10-15 sec
	public AudioClip request_air_support;//after 10-15 sec missed shooting
	public AudioClip shoot_for_head;//eagle missed shoot 1-2 times
	public AudioClip try_again;//level failed  
	public AudioClip try_some_time;// service bar finished target destroyed
	public AudioClip under_heavy_fire;//is eagle recieve any damage
	public AudioClip you_are_notgood;//gameover due to low ammo before ending level
	public AudioClip you_not_forjob;//gameover due to service-bar
	public AudioClip[] you_are_spotted;//if eagle missed shot 3-4 times
	public AudioClip[] generic_mission_fail;//youlost

	public AudioClip spotted_sound;// eagle damaged without target lockon
	public AudioClip[] wave_sounds;//multiple target
	bool is_queued;//a bool to dertimet if any clip is queued
	AudioClip queued_clip;//a clip that is queued and waiting for last clip to be finished on py bool "bool is_queued"

	AudioClip current_clip;//a flag to check if we need to queued up os play sound as soon as it called
	public AudioClip barrel_blast;//explosioon of explosive barrels

	/// <summary>
	/// Passed as the PlayOneShot volume scale, so 2 plays clips at twice their volume.
	/// </summary>
	private float generic_vol = 2f;

    private void Awake() {
		
		// Awake runs before any Start, so lookups by this tag in other Start methods can find this
		// object.
		this.gameObject.tag = "interactive_sound";//tag to stop sound if enviromental sounds are enabled
	}
	// load the script component from the object
	void Start () {
		// Replaces any inspector value with the AudioSource on this same object.
		audio_player = this.GetComponent<AudioSource>();

	}
	// plays appropriate sound based upon number passed
	public void play_mans_left(int no) {
		if (GameManager1.isSoundMute)
			return;
		// Logs instead of playing when no is past the array or that slot has no clip.
		if (no < mans_left.Length && mans_left[no] != null)
		{
			audio_player.PlayOneShot(mans_left[no], generic_vol);
		}
        else
			Debug.Log("check mans left array! there is a problem");
	}// play generic sound of bullet travelling

	public void play_bullet_sound() {
		if (GameManager1.isSoundMute)
			return;
		// Shot sounds stop once the game has ended, but the voice lines do not.
		if (game_manager.is_game_ended())
            return; // check if game is ended and no further plys audio 
		audio_player.PlayOneShot(bullet_sound, 1.0f);
	}// play generic sound of rocket travelling

	public void play_rocket_sound()
	{
		if (GameManager1.isSoundMute)
			return;
		if (game_manager.is_game_ended())
			return;
		audio_player.PlayOneShot(rocket_sound,0.5f);
	}// result notification

	public void play_looser() {
		if (GameManager1.isSoundMute)
			return;
		audio_player.PlayOneShot(looser, 1.0f);
	}
	// winning notification
	public void play_mission_accomplished() {
		if (GameManager1.isSoundMute)
			return;
		UnityEngine.Random.Range(0, mission_accom.Length); // not in use at moment
		audio_player.PlayOneShot(mission_accom[0], 2.0f);
	}
	// boss destroyed

	public void play_explosion_ship() {
		if (GameManager1.isSoundMute)
			return;
		audio_player.PlayOneShot(explosion_ship, 2.0f);
	}
	// level started, intro to game play

	public void play_open_fire()
	{
		generic_player(open_fire);
	}

	public void play_random_military_sound() {
		if (GameManager1.isSoundMute)
			return;
		audio_player.PlayOneShot(random_military_sound, 2.0f);
	}

	public void play_request_air_support() {
		if (GameManager1.isSoundMute)
			return;
		audio_player.PlayOneShot(request_air_support, 1.0f);
	}

	public void play_under_heavyfire() {

		if (GameManager1.isSoundMute)
			return;
		audio_player.PlayOneShot(under_heavy_fire, 1.0f);
	}

	public void play_spotted_sound() {
		if (GameManager1.isSoundMute)
			return;
		audio_player.PlayOneShot(spotted_sound, 1.0f);
	}

	public void play_generic_mission_fail() {
		if (GameManager1.isSoundMute)
			return;
		// Integer Random.Range excludes the upper bound, so the index stays within 0 to Length -
		// 1.
		int no = UnityEngine.Random.Range(0, generic_mission_fail.Length);
		audio_player.PlayOneShot(generic_mission_fail[no],2.0f);

	}

	public void play_wave_sound(){
		int no = UnityEngine.Random.Range(0,wave_sounds.Length);
		generic_player(wave_sounds[no]);	
	}
// play sound by sound name
	public void generic_player(AudioClip sound_name){
		if(GameManager1.isSoundMute)
		return;//dont play any sharped sound at any given time if sound is off
// to avoid ovelap of sounds we check if there is any sound is playing currently and will wait if next sound has time to play after it is finished
		if(audio_player.isPlaying == true && is_queued == false 
            && current_clip != null){ // check go further 

			is_queued = true;
			queued_clip = sound_name;
			// The wait is the full length of current_clip, not the time left. For example, a 3 s
			// clip interrupted 1 s in makes the queued clip start 3 s later, 1 s after the first
			// one ends.
			StartCoroutine(play_queued(current_clip.length));
			return;
		}
		// One clip waits at a time; a line that comes while one is queued is dropped.
		if(is_queued)
			return;

		current_clip = sound_name;
		audio_player.PlayOneShot(sound_name,generic_vol);
	}
	// waitng for previous to finish

	IEnumerator play_queued(float time_to_wait)
    {
		yield return new WaitForSeconds(time_to_wait);
		
		// Mute is checked when the clip is queued, not here, so a queued clip still plays if sound
		// is muted during the wait.
		is_queued = false;
		current_clip = queued_clip;
		audio_player.PlayOneShot(queued_clip,generic_vol);
	}
// missed 4-5 times eagle gives service-bar immiedately
	public void play_youare_notforjob() {

		generic_player(you_not_forjob);
	}
	public void play_you_spotted() {
		if (GameManager1.isSoundMute)
			return;
		int no = UnityEngine.Random.Range(0,you_are_spotted.Length);
		audio_player.PlayOneShot(you_are_spotted[no], generic_vol);
	}
	// close to ending level and ammo is less eagle gives service-bar

	public void play_youare_notgood() {
		generic_player(you_are_notgood);
	}

	public void play_dont_waste_bulet() {
		if (GameManager1.isSoundMute)
			return;
		int no = UnityEngine.Random.Range(0, dont_waste_bullet.Length);
		audio_player.PlayOneShot(dont_waste_bullet[no], generic_vol);
	}

	public void play_golden_shot() {
		// Skips the line entirely, without queueing it, whenever the source is already playing.
		if (GameManager1.isSoundMute || audio_player.isPlaying)
			return;
		int no = UnityEngine.Random.Range(0,golden_bullet.Length);
		audio_player.PlayOneShot(golden_bullet[no],generic_vol);
	}

	public void play_head_shot() {
		generic_player(head_shot);
	}

	public void play_kill_em_all() {
		if (GameManager1.isSoundMute)
			return;
		int no = UnityEngine.Random.Range(0,kill_them_all.Length);
		audio_player.PlayOneShot(kill_them_all[no], generic_vol);
	}

	public void play_kill_them_all() {
		if (GameManager1.isSoundMute)
			return;
		int no = UnityEngine.Random.Range(0, kill_them_all.Length);
		// Setting current_clip lets lines routed through generic_player wait for this clip.
		// play_kill_em_all does not set it.
		current_clip = kill_them_all[no];
		audio_player.PlayOneShot(kill_them_all[no], generic_vol);
	}

	public void barrel_shot_sound() {
		if (GameManager1.isSoundMute)
			return;
		audio_player.PlayOneShot(barrel_blast, 1.0f);
	}

	public void play_shoot_for_head() {
		generic_player(shoot_for_head);
	}

	public void play_try_again() {
		generic_player(try_again);
	}

	public void try_some_othertime() {
		generic_player(try_some_time);
	}
}
