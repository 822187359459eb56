/*
 * Plays and pauses a moving-machine clip on this object's AudioSource, skipping playback while
 * GameManager1.isSoundMute is set.
 */
using UnityEngine;

public class machine_moving_sound : MonoBehaviour
{

    public AudioSource audio_player;
    public AudioClip machie_Moving_sound;

    // Use this for initialization
    void Start()
    {
        // Overwrites any AudioSource set in the Inspector with the one on this object.
        audio_player = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void play_machine_move()
    {
        if(GameManager1.isSoundMute)
        {
            return;
        }
        if (audio_player.isPlaying == machie_Moving_sound)
            return;

        audio_player.PlayOneShot(machie_Moving_sound, 1.0F);
    }

    public void pause_machine_move()
    {
        if(audio_player.isPlaying == machie_Moving_sound)
        {
            audio_player.Pause();
        }

    }
}
