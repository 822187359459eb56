/*
 * Drives a bird that wanders between random waypoints, can switch to a dive at the camera, and can
 * play a kill sequence on the player. Start reads speeds from the env object, loads the waypoint
 * list and picks the first waypoint. Update steers toward the current target, checks for arrival,
 * restarts stopped animations and advances the kill lerp. start_shooting and start_killing_player
 * are entry points that change the mode and the index into animations: 1 while wandering, 2 in the
 * dive, 3 during the kill and 4 after it.
 */
using UnityEngine;

public class bird_movement_1 : MonoBehaviour
{
    float speed = 4;
    float chasing_speed = 4;
    Transform[] way_points;
    int current_pt = -1;
    public string[] animations;
    int animation_number;
    public Animation anim;
    GameObject player;
    Vector3 current_target;
    bool is_moving;
    float damping = 0.9f;
    bool attack_mode;
    bool is_effect_called;
    int frame_counter;
    Vector3 final_target;
    bool kill_the_player;
    float killing_progress;
    float kill_duration = 0.5f;
    bool player_killed;
    Vector3 start_killing_pos;
    void Start()
    {
        // The kill lerp lasts the length of clip animations[3] divided by 1.5, so a 1.5 s clip
        // gives 1 s.
        kill_duration = anim[animations[3]].length/1.5f;

        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (GameObject.FindGameObjectWithTag("env") != null)
        {
            Vector2 speed_range = (GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().speed_of_bird);
            // speed_of_bird is a Vector2 used as a min and max; without the env object, speed
            // stays at 4.
            speed = Random.Range(speed_range.x, speed_range.y);
            chasing_speed = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().speed_of_chasing;
        }
        else
        {
            Debug.Log("Bird_Movement_1 ::: Not able to get env");
        }
        get_trans_container();
        next_pt();
    }
    void Update()
    {
        if (golden_effect_controller.is_golden_bullet){
            return;
        }
        if (is_moving)
        {
            Quaternion _lookRotation = Quaternion.LookRotation(current_target - transform.position);
            // Rotation turns only part of the way each frame, and movement is along the bird's own
            // forward, so the bird arcs toward the target rather than flying straight.
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * damping);

            transform.Translate(Vector3.forward * speed * Time.deltaTime);
            frame_counter++;
            // Distance is tested every 5th frame with a 3.3 unit radius; the exact-position test
            // on the other frames rarely hits. Once the player is killed neither test runs, so the
            // bird keeps flying toward its last target.
            if (frame_counter >= 5 && !player_killed)
            {
                frame_counter = 0;
                if (Vector3.Distance(transform.position, current_target) <= 3.3f)
                {
                    is_moving = false;
                    next_pt();
                }
            }
            else if (transform.position == current_target && !player_killed)
            {
                is_moving = false;
                next_pt();
            }
        }
        else if (attack_mode)
        {
            transform.LookAt(final_target);
            transform.position = Vector3.MoveTowards(transform.position, final_target, chasing_speed * Time.deltaTime);
            frame_counter++;
            if (frame_counter >= 5)
            {
                frame_counter = 0;
                float dist = Vector3.Distance(transform.position, final_target);
                // The effect message is sent once within 2 units and again on reaching 0.5 units,
                // which also ends the dive.
                if (dist < 2 && !is_effect_called)
                {
                    is_effect_called = true;
                    GameObject.FindGameObjectWithTag("enemy_effect_controller").SendMessage("start_the_effect", anim);
                }
                if (dist < 0.5f)
                {
                    attack_mode = false;
                    GameObject.FindGameObjectWithTag("enemy_effect_controller").SendMessage("start_the_effect", anim);
                }
            }
        }
        // Replays the current clip whenever it stops. When clip 4 ends, next_pt sets the index
        // back to 1 and flight resumes.
        if (!anim.IsPlaying(animations[animation_number]))
        {
            if (animation_number == 4)
            {
                 next_pt();
            }
            anim.CrossFade(animations[animation_number], 0.01f);
        }

        if (kill_the_player)
        {
            killing_progress += Time.deltaTime / kill_duration;
            // final_target is the camera position that start_shooting captured, so start_shooting
            // is expected to run first.
            transform.position = Vector3.Lerp(start_killing_pos, final_target, killing_progress);
            if (killing_progress >= 1)
            {
                player_killed = true;
                kill_the_player = false;
                animation_number = 4;
                anim.Stop();
                anim.CrossFade(animations[animation_number], 0.01f);
                Time.timeScale = 1.0f;
                player.SendMessage("kill_the_player");
            }
        }
    }
    /// <summary>
    /// Picks a random waypoint other than the current one. Index 0 is the container itself, since
    /// GetComponentsInChildren includes the parent, and it is never picked. With only one entry,
    /// Random.Range(1,1) returns 1, which is reset to 0. With no other waypoint to pick, the same
    /// one is taken again.
    /// </summary>
    public void next_pt()
    {
        int new_pt;
        do
        {
            new_pt = Random.Range(1, way_points.Length);
            if (new_pt >= way_points.Length)
            {
                new_pt = 0;
            }
        } while (new_pt == current_pt && way_points.Length > 2);

        current_pt = new_pt;
        current_target = way_points[current_pt].position;
        is_moving = true;
        animation_number = 1;
    }
    public void start_shooting()
    {
        if (!attack_mode)
        {
            attack_mode = true;
            is_moving = false;
            animation_number = 2;
            final_target = Camera.main.transform.position;
        }
    }
    public void start_killing_player() {
        kill_the_player = true;
        start_killing_pos = transform.position;
        // Stopping the clip makes IsPlaying false, so the next Update cross-fades into clip 3.
        anim.Stop();
        animation_number = 3;
    }
    public void get_trans_container()
    {
        if (GameObject.FindGameObjectWithTag("bird_moving_container") != null)
        {
            way_points = GameObject.FindGameObjectWithTag("bird_moving_container").GetComponentsInChildren<Transform>();
        }
        else
        {
            Debug.Log("Birds Flying Container Could not found");
        }
    }
}
