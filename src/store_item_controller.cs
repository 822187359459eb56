/*
 * Tracks the counts of air strikes, medic packs and shields in PlayerPrefs and shows them through
 * InGameGUI. Awake seeds the keys, and Start loads them and pushes them to the GUI.
 * bombard_enemies and use_medic_kit each spend an item, write the new count back and refresh the
 * GUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class store_item_controller : MonoBehaviour
{
    GameObject player;
    InGameGUI gui_script;
    int air_strike_count;
    bool can_bombard;
    int medic_pack_count;
    int shield_count;
    public GameObject jet;
    // Use this for initialization
    void Awake()
    {
        // Defaults are written only for missing keys: 1 air strike, 1 medic pack and 0 shields on
        // first run.
        set_player_prefs();
    }
    void Start()
    {
        calculate_variable_values();
        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        // calculate_variable_values skipped the GUI update because gui_script was still null, so
        // the values are pushed here after the lookup.
        set_gui_values();
        can_bombard = true;
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
    }
    public void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey("air_strike_count"))
        {
            PlayerPrefs.SetInt("air_strike_count", 1);
        }
        if (!PlayerPrefs.HasKey("medic_pack_count"))
        {
            PlayerPrefs.SetInt("medic_pack_count", 1);
        }
        if (!PlayerPrefs.HasKey("shield_count"))
        {
            PlayerPrefs.SetInt("shield_count", 0);
        }
    }
    public void calculate_variable_values()
    {
        air_strike_count = PlayerPrefs.GetInt("air_strike_count");
        medic_pack_count = PlayerPrefs.GetInt("medic_pack_count");
        shield_count = PlayerPrefs.GetInt("shield_count");
        if (gui_script != null) {
            set_gui_values();
        }
    }
    public void set_gui_values()
    {
        gui_script.set_items_gui_values(air_strike_count,medic_pack_count,shield_count);
    }
    public void bombard_enemies() {
        if (air_strike_count > 0) {
            Vector3 player_pos = Vector3.zero;
            if (GameObject.FindGameObjectWithTag("Player") != null)
            {
                player_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
            }
            else if (Camera.main != null) {
                player_pos = Camera.main.transform.position;
            }

            // The jet is spawned 10 units toward -x and 2 units below that point, then turned to
            // face it.
            GameObject new_jet = Instantiate(jet, new Vector3(player_pos.x - 10, player_pos.y - 2, player_pos.z), Quaternion.identity);
            new_jet.transform.LookAt(player_pos);

            consume_air_strike();
        }
    }
    public void consume_air_strike() {
        if (air_strike_count > 0) {
            air_strike_count--;
            // Each use is saved at once, so the count carries over to later sessions.
            PlayerPrefs.SetInt("air_strike_count",air_strike_count);
        }
        set_gui_values();
    }
    public void use_medic_kit() {
        // player is looked up only in Start, so no kit is used if no Player existed then.
        if (player != null && medic_pack_count > 0) {
            player.SendMessage("use_medic_kit");
            medic_pack_count--;
            PlayerPrefs.SetInt("medic_pack_count", medic_pack_count);
            set_gui_values();
        }
    }
}
