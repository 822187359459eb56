/*
 * Flies a drone to an entry point, turns it to face the player, then starts its weapon and hands
 * control to drone_moving. Start chooses the entry point, and Update runs the fly-then-turn
 * sequence. damage_is and explode are the two ways the drone is removed; through is_destroyed,
 * each counts at most one kill in GameManager.drone_destroyed.
 */
using UnityEngine;

public class drone_controller : MonoBehaviour
{
    float damping = 0.9f;
    int speed = 8;
    Transform player;
    bool flying;
    int counter;
    int frame_counter;
    bool need_rotation;
    bool is_destroyed;
    int total_health;
    Transform first_target;
    int my_pos_id = -1;
    public GameObject weapon;
    public GameObject air_strike_explosion;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        class_of_trans first_pos = GameObject.FindGameObjectWithTag("drone_dest_first_pos").GetComponent<class_of_trans>();
        int first_pos_index;
        // my_spawn_id takes effect only if called before Start runs; an unset (-1) or out-of-range
        // id falls back to a random entry point.
        if (my_pos_id == -1 || my_pos_id >= first_pos.trasn.Length)
        {
            first_pos_index = Random.Range(0, first_pos.trasn.Length);
        }
        else {
            first_pos_index = my_pos_id;
        }
        first_target = first_pos.trasn[first_pos_index];
        flying = true;
        total_health = 700;
    }
    void Update()
    {
        if (flying)
        {
            Quaternion _lookRotation = Quaternion.LookRotation(first_target.position - transform.position);
            // Fixed per-frame turn fractions (0.03 here, 0.06 below) make the turning speed depend
            // on frame rate.
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, 0.03f);
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
            need_rotation = true;
        }
        else {
            if (need_rotation) {
                Quaternion _lookRotation = Quaternion.LookRotation(player.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, 0.06f);
                // A dot product above 0.1 means the player is within roughly 84 degrees of
                // forward, after which the drone snaps to face it.
                if (Vector3.Dot((player.position - transform.position).normalized, transform.forward) > 0.1f)
                {
                    transform.LookAt(player.position);
                    need_rotation = false;
                    // Without a weapon, the drone stays here facing the player with this component
                    // still enabled.
                    if (weapon != null)
                    {
                        weapon.SendMessage("start_firing");
                        GetComponent<drone_moving>().enabled = true;
                        GetComponent<drone_controller>().enabled = false;
                    }
                }
            }
            return;
        }
        counter++;
        // counter grows only while flying, so arrival within 2 units is not accepted during the
        // first 7 frames.
        if (counter >= 7 && Vector3.Distance(transform.position, first_target.position) < 2)
        {
            flying = false;
        }
    }
    public void explode()
    {
        if (!is_destroyed)
        {
            is_destroyed = true;
            GameManager.drone_destroyed++;
            Destroy(gameObject);
        }
    }
    public void damage_is(int damage_amount) {
        if (is_destroyed) {
            return;
        }
        total_health -= damage_amount;
        // The test is strictly below zero: 700 total damage leaves the drone at 0 and alive, while
        // 701 destroys it.
        if (total_health < 0 && !is_destroyed)
        {
            is_destroyed = true;
            GameManager.drone_destroyed++;
            if (air_strike_explosion != null) {
                Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }
    public void my_spawn_id(int id) {
        my_pos_id = id;
    }
}
