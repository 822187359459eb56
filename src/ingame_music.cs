using UnityEngine;

/// <summary>
/// The level's music, on the object tagged ingame_music: its first clip plays looped from the
/// start, and change_music switches to another (2 once the enemies are alarmed). Nothing plays
/// while GameManager1.isMusicMute.
/// </summary>
public class ingame_music : MonoBehaviour {

    public AudioClip[] clips;

    AudioSource audio_source;

    void Start () {
        audio_source = GetComponent<AudioSource>();
        change_music(0);
    }

    public void change_music (int clip_no) {
        if (GameManager1.isMusicMute)
            return;
        audio_source.clip = clips[clip_no];
        audio_source.loop = true;
        audio_source.Play();
    }
}
