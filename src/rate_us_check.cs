/*
 * Sets a button's label to "MORE GAMES" or "RATE US" from the saved yes_no_rate_us flag. It
 * translates the label through Language_Changer_Manager and rebinds the click listener. This runs
 * on Start and again on every enable.
 */
using UnityEngine;

using UnityEngine.UI;

public class rate_us_check : MonoBehaviour
{
    Text text;
    // Use this for initialization
    void Start()
    {
        text = transform.GetComponentInChildren<Text>();
        Do_Rate_Us_Things();
    }


    void OnEnable()
    {
        text = transform.GetComponentInChildren<Text>();
        Do_Rate_Us_Things();
    }

    public void Do_Rate_Us_Things()
    {
        // A flag of 0, which is also the value when the key is unset, selects MORE GAMES.
        if (PlayerPrefs.GetInt("yes_no_rate_us") == 0)
        {
            text.text = "MORE GAMES";
            // The English label serves as the translation lookup key.
            text.text = Language_Changer_Manager.Instance.GetText(text.text);

            Button button = GetComponent<Button>();
            // Clearing first keeps repeated enables from stacking duplicate handlers.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(call_listner);
        }
        else
        {
            text.text = "RATE US";
            text.text = Language_Changer_Manager.Instance.GetText(text.text);

            Button button = GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(call_listner);
        }
    }

    public void call_listner()
    {
        PlayerPrefs.GetInt("yes_no_rate_us");
    }


}
