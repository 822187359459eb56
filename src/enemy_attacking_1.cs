/*
 * Controls an enemy soldier that runs on a NavMesh to attack positions handed out by a
 * position_distributor, shoots from there, crouches, then asks for a new position. Update first
 * checks for arrival, then runs a small animation state machine: it waits until layer 0 enters
 * current_state_name, acts once on entry, and waits for the state to end before check_end_state
 * picks the next one. next_pos_is receives each slot and starts the run; release_position returns
 * the slot.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_attacking_1 : MonoBehaviour {
    public GameObject animtor_obj;
    public Animator anim_controller;
    public GameObject bullet_prefab;
    public Transform bullet_fire_pos;
    int bullet_count;
    NavMeshAgent agent;
    Transform cam_transform;
    position_distributor pos_distributor;
    Transform target_transform;
    int mover_pos_number = -1;
    bool waiting_end_state;
    bool wait_for_anim_start;
    /// <summary>
    /// The order matters, because the code refers to these states by index 0, 1 and 2.
    /// </summary>
    string[] states = { "shooting_state", "crouch_state", "hit_state" };
    string current_state_name = "";
    int counter;
    int max_shooting_allowed = 5;
    bool is_running;
    int shoot_counter;
    Transform player_transform;
    bool golden_bullet_start;

    interactive_sound_player sound_manager;
    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        pos_distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
    }
    // Use this for initialization
    void Start () {
        request_for_next_attacking_pos();
        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        cam_transform = Camera.main.transform;
        choose_random_target();
        sound_manager = GameObject.FindGameObjectWithTag("interactive_sound").GetComponent<interactive_sound_player>(); 
    }
    void choose_random_target() {
        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        cam_transform = Camera.main.transform;
    }
    void Update()
    {
        // While the golden bullet effect is on, the soldier freezes entirely, including arrival
        // checks and firing.
        if (golden_effect_controller.is_golden_bullet)
        {
            return;
        }
        if (golden_bullet_start) {
            golden_bullet_start = false;
            start_movement();
        }
        if (is_running)
        {
            counter++;
            if(counter >= 5)
            {
                counter = 0;
                float dist = Vector3.Distance(transform.position, target_transform.position);
                float agent_dist = agent.remainingDistance;
                // Arrival uses straight-line distance, checked every 5th frame; within 0.4 units
                // the path is cleared and the attack begins.
                if (dist <= 0.4f)
                {
                    agent.ResetPath();
                    is_running = false;
                    start_attack();
                }
            }
        }
        if (waiting_end_state) {
            if (wait_for_anim_start)
            {
                if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
                {
                    wait_for_anim_start = false;
                    // One bullet is fired each time the shooting state is entered, not once per
                    // frame.
                    if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(states[0]))
                    {
                        transform.LookAt(player_transform.position);
                        animtor_obj.transform.LookAt(player_transform.position);
                        if (!golden_effect_controller.is_golden_bullet)
                        {
                            enemy_bullet_mover bullet = Instantiate(bullet_prefab, bullet_fire_pos.position, Quaternion.identity).GetComponent<enemy_bullet_mover>();
                            sound_manager.play_bullet_sound();
                            // The integer overload of Random.Range excludes its max, so the x
                            // jitter is -2 to 1, while y is any float from -1.5 to 0.5. Every 5th
                            // bullet, counted across all attacks, aims at the player position
                            // instead.
                            bullet.target = new Vector3(cam_transform.position.x + Random.Range(-2, 2), cam_transform.position.y + Random.Range(-1.5f, 0.5f), cam_transform.position.z);
                            bullet_count++;
                            if (bullet_count % 5 == 0) {

                                bullet.target = player_transform.position; 
                            }
                        }
                    }
                }
            }
            else {
                check_end_state();
            }
        }
    }
    public void start_attack() {
        is_running = false;
        // The integer range gives 5 to 14 repeats.
        max_shooting_allowed = Random.Range(5, 15);
        anim_controller.SetBool("hide",true);
        anim_controller.SetBool("attack", true);
        anim_controller.SetBool("shoot", true);
        waiting_end_state = true;
        wait_for_anim_start = true;
        current_state_name = states[0];
        transform.LookAt(player_transform.position);
    }
    public void check_end_state() {
        if (!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
        {
            waiting_end_state = false;
            if (current_state_name == states[0])
            {
                shoot_counter++;
                // With max 5, exits 1 to 5 re-arm the wait and the 6th exit ends the volley, so
                // max+1 shots are fired in all. The animator is expected to re-enter
                // shooting_state while shoot stays true.
                if (shoot_counter <= max_shooting_allowed)
                {
                    waiting_end_state = true;
                    wait_for_anim_start = true;
                    current_state_name = states[0];
                }
                else {
                    shoot_counter = 0;
                    anim_controller.SetBool("shoot", false);
                    anim_controller.SetBool("hide", false);
                    anim_controller.SetBool("attack", false);
                    waiting_end_state = true;
                    wait_for_anim_start = true;
                    current_state_name = states[1];
                }
            }
            else if (current_state_name == states[1])
            {
                // Leaving crouch closes the loop by asking the distributor for the next position,
                // passing the current slot number.
                request_for_next_attacking_pos();
            }
            else if (current_state_name == states[2]) {
                // Leaving the hit state resumes the agent; is_running is still true, so the
                // arrival check picks up again.
                agent.Resume();
                anim_controller.SetBool("being_hit",false);
            }
        }
    }
    public void move_to_next_pos() {
        agent.Resume();
        agent.SetDestination(target_transform.position);
        is_running = true;
        anim_controller.SetBool("running", true);
        agent.speed = Random.Range(4.5f, 6);
        anim_controller.SetFloat("rand_running",0);
        // Player and camera references are refreshed each time a run starts.
        choose_random_target();
    }
    public void request_for_next_attacking_pos()
    {
        pos_distributor.get_random_attacking_pos_2(this, mover_pos_number);
    }
    public void next_pos_is(Transform target_transform_is, int next_pos_number)
    {
        target_transform = target_transform_is;
        mover_pos_number = next_pos_number;
        move_to_next_pos();
    }
    public void play_hit_2() {
        // Only a running soldier pauses its agent and waits out the hit state; otherwise being_hit
        // is just set for 0.2 s.
        if (is_running)
        {
            agent.Stop();
            anim_controller.SetBool("being_hit", true);
            waiting_end_state = true;
            wait_for_anim_start = true;
            current_state_name = states[2];
        }
        else
        {
            anim_controller.SetBool("being_hit", true);
            Invoke("make_hit_false",0.2f);
        }
    }
    public void make_hit_false() {
        anim_controller.SetBool("being_hit",false);
    }
    public void stop_movement()
    {
        agent.velocity = Vector3.zero;
        agent.Stop();
    }
    public void start_movement()
    {
        agent.Resume();
    }
    public void release_position()
    {
        pos_distributor.release_attacking_pos(mover_pos_number);
    }
}
