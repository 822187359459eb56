using UnityEngine;

/// <summary>
/// Sits on the main camera of each scene: holds the mute flags and plays the click and coin sounds
/// other scripts ask for with Camera.main.SendMessage.
/// </summary>
public class GameManager1 : MonoBehaviour {

    // "yes" under Music or Sound means muted.
    public static bool isMusicMute;
    public static bool isSoundMute;
    // Set when leaving a level so the main menu opens on level selection.
    public static bool make_weapon_selection;

    public AudioClip click_clip;
    public AudioClip click2_clip;
    public AudioClip coin_clip;
    public AudioClip button_click_clip;

    AudioSource audio_source;

    void Awake () {
        audio_source = GetComponent<AudioSource>();
        isMusicMute = PlayerPrefs.GetString("Music") == "yes";
        isSoundMute = PlayerPrefs.GetString("Sound") == "yes";
    }

    public void Click () {
        play_clip(click_clip);
    }

    public void Click2 () {
        play_clip(click2_clip);
    }

    public void Coin () {
        play_clip(coin_clip);
    }

    public void play_click_sound () {
        play_clip(button_click_clip);
    }

    void play_clip (AudioClip clip) {
        if (isSoundMute)
            return;
        audio_source.PlayOneShot(clip);
    }
}
