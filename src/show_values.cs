using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the PlayerPrefs int named by key_name (total_coins, medic_pack_count, air_strike_count)
/// in the Text on this object.
/// </summary>
public class show_values : MonoBehaviour {

    public string key_name;

    void OnEnable () {
        // Panels opened later show the current value without waiting for a refresh call.
        show();
    }

    public void show () {
        GetComponent<Text>().text = PlayerPrefs.GetInt(key_name).ToString();
    }
}
