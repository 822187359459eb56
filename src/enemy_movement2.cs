/*
 * Walks an enemy between positions handed out by a shared position_distributor, and plays idle,
 * hit and reaction states on its Animator until it hands control to enemy_attacking_1. A position
 * is requested, locked in pos_free_lock_wand and walked to. An idle animation follows, and the
 * next position is requested after it. Animator states are tracked by name: Update first waits for
 * the Animator to enter current_state_name, then check_end_state acts once it leaves. mover_speed
 * also marks the state, at 0.2 while walking and 0.1 while idle.
 */
using UnityEngine;

public class enemy_movement2 : MonoBehaviour
{
    public Animator anim_controller;

    UnityEngine.AI.NavMeshAgent agent;
    position_distributor normal_pos_distributor;

    Transform target_transform;
    int mover_pos_number = -1;

    /// <summary>
    /// The indices are used throughout: 0 is idle, 1 a hit while walking, 2 the reaction and 3 a
    /// hit while idle.
    /// </summary>
    string[] states = { "idle_state", "hit_state", "first_reaction_state", "hit_state_2" };

    string current_state_name = "";

    bool is_normal_moving;
    bool waiting_end_state;
    bool wait_for_anim_start;
    bool reaction_played;
    bool is_hit;

    int counter;

    bool golden_bullet_start;


    // Use this for initialization
    void Awake()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        normal_pos_distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
    }

    void Start()
    {
        // The random delay of 0.01 to 0.3 seconds spreads out the first requests of enemies that
        // start together.
        Invoke("request_for_next_pos", Random.Range(0.01f, 0.3f));
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs during the golden bullet; the frame after it ends resumes the agent stopped
        // by stop_movement if the enemy was still walking.
        if (golden_effect_controller.is_golden_bullet) return;

        if (golden_bullet_start)
        {
            golden_bullet_start = false;
            if (is_normal_moving)
                start_movement();
        }

        if (is_normal_moving)
        {
            // Arrival is checked every fifth frame by straight-line distance; within 0.2 units the
            // path is cleared and an idle animation starts.
            counter++;
            if (counter >= 5)
            {
                counter = 0;
                float target_distance = Vector3.Distance(transform.position, target_transform.position);
                float remaining_distance = agent.remainingDistance;

                if (target_distance <= 0.2f)
                {

                    agent.ResetPath();
                    is_normal_moving = false;

                    play_idle_anim();
                }
            }
        }

        if (waiting_end_state)
        {
            // The Animator may take a frame or more to enter the new state, so the end check waits
            // until that state has been seen. Without this, check_end_state would act at once
            // while the old state is still playing.
            if (wait_for_anim_start)
            {
                if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
                {
                    wait_for_anim_start = false;
                }
            }
            else
            {
                check_end_state();
            }
        }
    }

    public void check_end_state()
    {
        if (!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
        {
            waiting_end_state = false;
            if (current_state_name == states[0])
            {
                anim_controller.SetFloat("mover_speed", 0.2f);
                request_for_next_pos();

            }
            else if (current_state_name == states[1])
            {

                anim_controller.SetBool("being_hit", false);
                // After a hit while walking, the reaction plays only once. Random.Range(0, 3)
                // yields 0, 1 or 2, so rand_reaction is 1 one time in three. If a reaction was
                // already played, nothing more is queued and the enemy stays where it stopped.
                if (!reaction_played)
                {
                    reaction_played = true;
                    anim_controller.SetBool("being_react", true);

                    if (Random.Range(0, 3) == 1)
                        anim_controller.SetFloat("rand_reaction", 1);
                    else
                        anim_controller.SetFloat("rand_reaction", 0);

                    waiting_end_state = true;
                    wait_for_anim_start = true;
                    current_state_name = states[2];
                }

            }
            else if (current_state_name == states[2])
            {
                anim_controller.SetBool("being_react", false);

                // After the reaction, or after a hit while idle, this script turns itself off and
                // enables enemy_attacking_1 if that component is present.
                this.enabled = false;
                if (GetComponent<enemy_attacking_1>() != null)
                {
                    GetComponent<enemy_attacking_1>().enabled = true;
                }
            }
            else if (current_state_name == states[3])
            {
                anim_controller.SetFloat("mover_speed", 0.2f);

                anim_controller.SetBool("being_hit", false);
                this.enabled = false;
                if (GetComponent<enemy_attacking_1>() != null)
                {
                    GetComponent<enemy_attacking_1>().enabled = true;
                }

            }

        }

    }

    public void play_idle_anim()
    {


        // rand_idle gets a whole number from 0 to 2. mover_speed 0.1 marks idle for the below-0.11
        // checks in hit_play_2 and start_action.
        int rand_idle = Random.Range(0, 3);
        anim_controller.SetFloat("rand_idle", rand_idle);

        anim_controller.SetFloat("mover_speed", 0.1f);

        waiting_end_state = true;
        wait_for_anim_start = true;
        current_state_name = states[0];
    }

    public void move_to_next_pos()
    {
        agent.Resume();
        agent.SetDestination(target_transform.position);
        agent.speed = Random.Range(1.5f, 1.9f);

        anim_controller.SetFloat("mover_speed", 0.2f);

        is_normal_moving = true;
    }

    public void request_for_next_pos()
    {
        normal_pos_distributor.get_random_pos_2(this, mover_pos_number);
    }

    public void next_pos_is(Transform target_transform_is, int next_pos_number)
    {
        // A true entry means the slot is taken, so another position is requested with -1 as the
        // current number; otherwise the slot is locked and walked to.
        if (normal_pos_distributor.pos_free_lock_wand[next_pos_number])
        {
            normal_pos_distributor.get_random_pos_2(this, -1);
        }
        else
        {
            normal_pos_distributor.pos_free_lock_wand[next_pos_number] = true;
            target_transform = target_transform_is;
            mover_pos_number = next_pos_number;
            move_to_next_pos();
        }
    }

    public void hit_play_2()
    {
        // Once is_hit is set, later start_action calls return at once.
        if (!is_hit) is_hit = true;

        if (is_normal_moving)
        {
            if (agent.hasPath)
                agent.Stop();

            is_normal_moving = false;

            anim_controller.SetBool("being_hit", true);
            waiting_end_state = true;
            wait_for_anim_start = true;
            current_state_name = states[1];
            return;
        }

        // A hit while idle, with mover_speed at 0.1, plays the second hit state. If the enemy is
        // not walking and mover_speed is 0.2, the hit plays no animation.
        if (anim_controller.GetFloat("mover_speed") < 0.11f)
        {
            anim_controller.SetBool("being_hit", true);
            waiting_end_state = true;
            wait_for_anim_start = true;
            current_state_name = states[3];
        }

    }

    public void start_action()
    {
        if (is_hit)
            return;

        // Alerted while walking, the enemy stops and plays the reaction once. Alerted while idle,
        // it switches to running and hands over directly to enemy_attacking_1.
        if (is_normal_moving)
        {
            if (agent.hasPath)
                agent.Stop();

            is_normal_moving = false;

            if (!reaction_played)
            {
                reaction_played = true;
                anim_controller.SetBool("being_react", true);

                if (Random.Range(0, 3) == 1)
                    anim_controller.SetFloat("rand_reaction", 1);
                else
                    anim_controller.SetFloat("rand_reaction", 0);

                waiting_end_state = true;
                wait_for_anim_start = true;
                current_state_name = states[2];
                return;
            }



        }
        else if (anim_controller.GetFloat("mover_speed") < 0.11f)
        {

            anim_controller.SetFloat("mover_speed", 0.2f);
            anim_controller.SetBool("running", true);
            anim_controller.SetBool("being_hit", false);
            this.enabled = false;
            if (GetComponent<enemy_attacking_1>() != null)
            {
                GetComponent<enemy_attacking_1>().enabled = true;
            }
        }


    }

    public void stop_movement()
    {
        agent.Stop();
        golden_bullet_start = true;
    }

    public void start_movement()
    {
        agent.Resume();
    }

    public void release_position()
    {
        // mover_pos_number is still -1 if no position was ever granted.
        normal_pos_distributor.release_wand_pos(mover_pos_number);
    }
}
