using UnityEngine;

/// <summary>
/// Keeps the selected weapon and its upgrade levels between the menu and the level; it sits on the
/// preloading scene's infinite_object, which survives scene loads.
/// </summary>
public class game_data : MonoBehaviour {

    // Upgrade levels of the selected weapon, copied from PlayerPrefs by weapon_selection.
    public int ist_clip_size;
    public int ist_damage;
    // Shown by test; nothing writes it, so it stays 0.
    public float zoom;

    static game_data instance;
    public static game_data Instance
    {
        get { return instance; }
    }

    void Awake ()
    {
        instance = this;
    }

    /// <summary>
    /// The selected weapon slot from PlayerPrefs "current_weapon"; the first weapon (1) is stored
    /// when none has been chosen yet.
    /// </summary>
    public int get_ist_weapon_no()
    {
        if (!PlayerPrefs.HasKey("current_weapon"))
        {
            PlayerPrefs.SetInt("current_weapon", 1);
        }
        return PlayerPrefs.GetInt("current_weapon");
    }

    public void set_ist_weapon_no(int weapon_no)
    {
        PlayerPrefs.SetInt("current_weapon", weapon_no);
    }
}
