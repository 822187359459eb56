/*
 * Tracks a level's kill counts in static fields and decides when the level ends, as a win or a
 * loss. Awake reads the level's humvee, helicopter and drone quotas from the enemy_spawner
 * component, indexed by the static level_no, and Start zeroes the counters. Once waves_completed
 * is true, Update checks every sixth frame that no tagged soldiers, boats or drones remain and
 * every quota is met, then ends the level as a win. player_dead takes the same path as a loss.
 * call_game_end runs only once, plays a sound and 0.4 s later sends game_is_ended with the result
 * to this GameObject.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Read in Awake as an index into the spawner arrays, so it must be set before this component
    /// wakes; level_no 3 reads element 3 of each array.
    /// </summary>
    public static int level_no;
    public static int humvee_destroyed;
    public static int heli_destroyed;
    public static int drone_destroyed;
    public static int soldier_killed;
    public static int headshots;
    /// <summary>
    /// Update does nothing while this is false, so no end-of-level scan happens before it is set.
    /// </summary>
    public static bool waves_completed;
    public static int weapon_upgrade_no;
    int counter;
    bool is_game_end;
    int max_humvee;
    int max_heli;
    int max_drone;

    private void Awake() 
    {
        // Throws if no object carries the enemy_spawner tag or that object lacks the component.
        enemy_spawner spawner_script = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
        max_humvee = spawner_script.number_of_humvees[level_no];
        max_heli = spawner_script.number_of_helis[level_no];
        max_drone = spawner_script.number_of_drone[level_no];
    }

    /// <summary>
    /// Static fields keep their values across scene loads, so the counters are cleared again at
    /// each level start.
    /// </summary>
    void Start () {
        humvee_destroyed = 0;
        heli_destroyed = 0;
        drone_destroyed = 0;
        soldier_killed = 0;
        headshots = 0;
        waves_completed = false;
        is_game_end = false;
	}

    /// <summary>
    /// Set only inside call_game_end; it makes both call_game_end and player_dead act only once.
    /// </summary>
    bool game_end_called = false;
	void Update () {

        if (is_game_end == true)
        {
            return;
        }

        if (waves_completed == false || is_game_end == true) 
        {
            return;
        }
        counter++;
        // Counts frames so the three tag searches run every sixth frame instead of every frame.
        if (counter >= 6) 
        {
            counter = 0;

            // enemies arrays:
            GameObject[] soldier_objs = GameObject.FindGameObjectsWithTag("enemy_soldier");
            GameObject[] boat_objs = GameObject.FindGameObjectsWithTag("enemy_boat");
            GameObject[] drone_objs = GameObject.FindGameObjectsWithTag("Enemy");
            // A win needs zero objects under all three tags and each destroyed count at or above
            // its quota; with max_heli 2 and heli_destroyed 1 the level goes on even when nothing
            // tagged is left.
            if (soldier_objs.Length == 0 && boat_objs.Length == 0
                && drone_objs.Length == 0 && humvee_destroyed >= max_humvee && heli_destroyed >= max_heli
                && drone_destroyed >= max_drone) 
            {
                is_game_end = true;
                is_game_status = true;
                call_game_end();
            }
        }
    }
    [HideInInspector]
    public bool is_game_status;
    public void call_game_end() {
        if (game_end_called == false) {
            game_end_called = true;
            // The message is scheduled 0.4 s ahead, and is_game_status is already set by then, so
            // the receiver gets the final result.
            Invoke("send_msg_for_game_end",0.4f);
            if(is_game_status){
                if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
                    // This return only skips the rest of this method; the scheduled message still
                    // goes out.
                    GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_mission_accomplished");
                    return;
                }
            } else {
                if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
                    GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_generic_mission_fail");
                }
            }
        }
    }

    public void send_msg_for_game_end() {
        // Reaches every component on this GameObject that has a game_is_ended method, passing true
        // for a win and false for a loss.
        this.gameObject.SendMessage("game_is_ended",is_game_status);
    }

    public void player_dead() {
        // Once the end has started, whether as a win or a loss, later deaths are ignored.
        if (game_end_called) return;
        is_game_end = true;
        is_game_status = false;
        call_game_end();
    }

    /// <summary>
    /// True as soon as the end sequence starts, before the delayed message is sent.
    /// </summary>
    public bool is_game_ended()
    {
        return game_end_called;
    }


}
