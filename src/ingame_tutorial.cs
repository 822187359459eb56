/*
 * Steps through four tutorial panels, saving the step number under the PlayerPrefs key
 * "ingame_tut" and exposing is_tutorial_running as a static flag. A saved value of 5 means
 * finished, and the tutorial object then deactivates itself on later loads. Mouse look is turned
 * off from the start button until the medikit step ends.
 */
using UnityEngine;

public class ingame_tutorial : MonoBehaviour {

    public GameObject start_panel;
    public GameObject shoot_panel;
    public GameObject airstrike_panel;
    public GameObject medikit_panel;
    public static bool is_tutorial_running;
    public MouseLook mouse_look_script;
    // Use this for initialization
    void Start ()
    {
        if (!PlayerPrefs.HasKey("ingame_tut"))
        {
            PlayerPrefs.SetInt("ingame_tut",0);
        }
        // Only the finished value 5 skips the tutorial; an interrupted run, for example one saved
        // at 3, starts over at step 1.
        if (PlayerPrefs.GetInt("ingame_tut") == 5)
        {
            is_tutorial_running = false;
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            PlayerPrefs.SetInt("ingame_tut", 1);
            is_tutorial_running = true;
            start_panel.SetActive(true);
        }
        
    }

    public void Start_tutorial_pressed()
    {
        PlayerPrefs.SetInt("ingame_tut", 2);
        mouse_look_script.enabled = false;
        start_panel.SetActive(false);
        shoot_panel.SetActive(true);
    }
    public void shoot_pressed()
    {
        PlayerPrefs.SetInt("ingame_tut", 3);
        shoot_panel.SetActive(false);
        airstrike_panel.SetActive(true);
    }
    public void airstrike_pressed()
    {
        PlayerPrefs.SetInt("ingame_tut", 4);
        airstrike_panel.SetActive(false);
        medikit_panel.SetActive(true);
    }
    public void medikit_pressed()
    {
        mouse_look_script.enabled = true;
        medikit_panel.SetActive(false);
        PlayerPrefs.SetInt("ingame_tut",5);
        is_tutorial_running = false;
    }
}
