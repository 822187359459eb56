using UnityEngine;

/// <summary>
/// Hands out wander slots (enemy_movement1, enemy_movement2) and attacking slots
/// (enemy_attacking_1) so no two soldiers head for the same spot. -1 means no slot.
/// </summary>
public class position_distributor : MonoBehaviour {

    public Transform[] wand_pos;
    public Transform[] attacking_pos;
    // One lock flag per slot; true means a soldier holds it. enemy_movement2 sets its own flag.
    public bool[] pos_free_lock_wand;
    bool[] pos_free_lock_attacking;

    void Awake () {
        // Made in Awake, as soldiers ask for slots from their own Start.
        pos_free_lock_wand = new bool[wand_pos.Length];
        pos_free_lock_attacking = new bool[attacking_pos.Length];
    }

    bool any_free (bool[] locks) {
        for (int i = 0; i < locks.Length; i++) {
            if (!locks[i]) {
                return true;
            }
        }
        return false;
    }

    int random_free (bool[] locks) {
        int slot = Random.Range(0, locks.Length);
        while (locks[slot]) {
            slot = Random.Range(0, locks.Length);
        }
        return slot;
    }

    // Locks a free slot for a soldier and frees the one it gives back. With no other slot free the
    // soldier keeps the one it has; with none at all the answer is -1.
    int take_slot (bool[] locks, int old_slot) {
        if (!any_free(locks)) {
            return old_slot;
        }
        int slot = random_free(locks);
        if (old_slot != -1) {
            locks[old_slot] = false;
        }
        locks[slot] = true;
        return slot;
    }

    public void get_random_position (enemy_movement1 movement_script, int old_slot) {
        int slot = take_slot(pos_free_lock_wand, old_slot);
        if (slot != -1) {
            movement_script.set_next_firing_pos(wand_pos[slot], slot);
        }
    }

    /// <summary>
    /// The slot offered is left unlocked: enemy_movement2 locks it itself in next_pos_is.
    /// </summary>
    public void get_random_pos_2 (enemy_movement2 movement_script, int old_slot) {
        // clears the old position, so it can be offered again when nothing else is free
        if (old_slot != -1) {
            pos_free_lock_wand[old_slot] = false;
        }
        if (!any_free(pos_free_lock_wand)) {
            return;
        }
        int slot = random_free(pos_free_lock_wand);
        movement_script.next_pos_is(wand_pos[slot], slot);
    }

    public void release_wand_pos (int old_slot) {
        if (old_slot != -1) {
            pos_free_lock_wand[old_slot] = false;
        }
    }

    public void get_random_attacking_pos_2 (enemy_attacking_1 attacking_script, int old_slot) {
        int slot = take_slot(pos_free_lock_attacking, old_slot);
        if (slot != -1) {
            attacking_script.next_pos_is(attacking_pos[slot], slot);
        }
    }

    public void release_attacking_pos (int old_slot) {
        if (old_slot != -1) {
            pos_free_lock_attacking[old_slot] = false;
        }
    }
}
