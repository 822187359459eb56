/*
 * Gives enemy_movement1 scripts firing spots from dest_pos. Each spot handed out is marked as
 * taken, and the caller's previous spot is freed. get_random_position returns any spot and marks
 * nothing.
 */
using UnityEngine;

public class dest_positions : MonoBehaviour {
    
    public Transform[] dest_pos;
    bool[] pos_free_lock_fired;
    int counter_fired = 0;
    
	void Start () {
        pos_free_lock_fired = new bool[dest_pos.Length];
	}
	
	void Update () {
	}

    public void get_random_position_for_firing (enemy_movement1 movement_script, int old_slot) {
        counter_fired = Random.Range(0,dest_pos.Length);
        // The caller's old slot is still marked during this search, so the same caller is never
        // given its own spot again.
        while (pos_free_lock_fired[counter_fired]) {
            counter_fired = Random.Range(0,dest_pos.Length);
        }
        // clears the position
        if (old_slot != -1) {
            // -1 means the caller holds no slot yet.
            pos_free_lock_fired[old_slot] = false;
        }
        pos_free_lock_fired[counter_fired] = true;
        movement_script.set_next_firing_pos_for_firing(dest_pos[counter_fired],counter_fired);
    }

    public Transform get_random_position() {
        return dest_pos[Random.Range(0,dest_pos.Length)];
    }
}
