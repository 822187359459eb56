/*
 * Shows the on/off look of a music or sound toggle, chosen by isMusic. A stored "yes" under Music
 * (or Sound) shows image_2 and text2, and "no" shows image_1 and text1. Start sets the first look,
 * and main_menu_1 then sends sprite_swap or sprite_swap2 after saving the new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class sprite_switch : MonoBehaviour
{

    public Sprite image_1;
    public Sprite image_2;
    private Image image_com;
    private SpriteRenderer spriteRenderer;
    public GameObject text1, text2;
    public bool isMusic;
    // Use this for initialization
    void Start()
    {
        text1.SetActive(true);
        text2.SetActive(false);
        // Cached here; the swap methods use it, so Start must have run before a swap message
        // arrives.
        image_com = this.gameObject.GetComponent<Image>();
        // A Music value that is neither yes nor no leaves the default above: text1 shown, sprite
        // unchanged.
        if (PlayerPrefs.GetString("Music") == "yes"&&isMusic)
        {

            text2.SetActive(true);
            text1.SetActive(false);
            image_com.sprite = image_2;

        }
        else
        {

            if (PlayerPrefs.GetString("Music") == "no"&&isMusic)
            {

                image_com.sprite = image_1;
                text2.SetActive(false);
                text1.SetActive(true);

            }
        }
        // Only the block matching isMusic acts, so each button follows exactly one key.
        if (PlayerPrefs.GetString("Sound") == "yes" && !isMusic)
        {

            text2.SetActive(true);
            text1.SetActive(false);
            image_com.sprite = image_2;

        }
        else
        {

            if (PlayerPrefs.GetString("Sound") == "no" && !isMusic)
            {

                text2.SetActive(false);
                text1.SetActive(true);
                image_com.sprite = image_1;

            }
        }
    }
    /// <summary>
    /// Acts only on the music button; the sound button ignores it.
    /// </summary>
    public void sprite_swap()
    {
        if (PlayerPrefs.GetString("Music") == "yes" && isMusic)
        {

            text2.SetActive(true);
            text1.SetActive(false);
            image_com.sprite = image_2;
        }
        else
        {

            if (PlayerPrefs.GetString("Music") == "no" && isMusic)
            {

                text2.SetActive(false);
                text1.SetActive(true);
                image_com.sprite = image_1;

            }
        }
    }
    /// <summary>
    /// Acts only on the sound button, reading the Sound key that sound_clicked has just saved.
    /// </summary>
    public void sprite_swap2()
    {
        if (PlayerPrefs.GetString("Sound") == "yes" && !isMusic)
        {

            text2.SetActive(true);
            text1.SetActive(false);
            image_com.sprite = image_2;
        }
        else
        {

            if (PlayerPrefs.GetString("Sound") == "no" && !isMusic)
            {

                text2.SetActive(false);
                text1.SetActive(true);
                image_com.sprite = image_1;

            }
        }
    }
}
