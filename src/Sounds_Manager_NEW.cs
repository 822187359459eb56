/*
 * Plays a random voice-over clip when allowed, then waits five seconds before another clip may
 * start. Update reads the wave counters of the enemy spawner found by tag, and also the
 * game_starter.play_VoiceOvers flag. Wait is the only place that re-enables playing.
 */
using UnityEngine;
using System.Collections;

public class Sounds_Manager_NEW : MonoBehaviour {

    public AudioClip[] BG_VoiceOvers;

    AudioSource m_audioSource;

    public float volume = 0.5f;

    bool is_Enemy_Avail;
    public enemy_spawner EVS;
    bool is_Playing;
    // Use this for initialization
    void Start () {
        m_audioSource = GetComponent<AudioSource>();
        EVS = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
        is_Playing = true;
    }
	
	// Update is called once per frame
	void Update () {
        
        // This check runs every frame before playback, so no clip starts while the current wave
        // equals max_waves, even after Wait has set is_Playing again.
        if (EVS.current_wave == EVS.max_waves )
        {
            is_Playing = false;
        }

        if (is_Playing == true && game_starter.play_VoiceOvers == true)
        {
            if (EVS.current_wave <= EVS.max_waves)
            {
                Play_BG_Voice();
                // Cleared until Wait resets it, which keeps clip starts at least five seconds
                // apart.
                is_Playing = false;
            }
        }

        else
            return;
	}

    public void Play_BG_Voice()
    {
        int clip_index = Random.Range(0, BG_VoiceOvers.Length);
        m_audioSource.PlayOneShot(BG_VoiceOvers[clip_index], volume);
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(5.0f);
        is_Playing = true;
    }
}
