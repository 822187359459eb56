/*
 * Keeps a slider and the stored sen_value in step. The slider shows half the stored value, so a
 * change is doubled and clamped to 0.1–2 before saving, and a read is halved back. Each refresh
 * also copies the stored value into MouseLook.sensitivity.
 */
using UnityEngine;
using UnityEngine.UI;

public class sensitivity_value : MonoBehaviour {
    public Slider sen_slider;
    void OnEnable()
    {
        set_value();
    }
    // Use this for initialization
    void Start () {
        set_value();

	}
    public void on_slider_change()
    {
        float sensitivity = sen_slider.value * 2f;
        // E.g. a slider at 0.02 doubles to 0.04, is clamped to 0.1 and saved, and set_value then
        // moves the slider to 0.05.
        sensitivity = Mathf.Clamp(sensitivity, .1f, 2f);
        PlayerPrefs.SetFloat("sen_value", sensitivity);
        set_value();
    }
    public void set_value()
    {
        float slider_value;
        {
            // A first run stores 1, which maps to the slider's midpoint 0.5.
            if (!PlayerPrefs.HasKey("sen_value"))
            {
                PlayerPrefs.SetFloat("sen_value", 1f);
                slider_value = .5f;
            }
            else
            {
                slider_value = PlayerPrefs.GetFloat("sen_value");
                slider_value = (slider_value / 2);
            }
            sen_slider.value = slider_value;

            // MouseLook gets the stored value, since slider_value is halved above.
            MouseLook.sensitivity = slider_value * 2;

        }
    }
}
