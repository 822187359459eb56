using UnityEngine.AI;
using UnityEngine;

/// <summary>
/// Soldier state machine: wanders between spots from position_distributor, plays a look-around
/// animation on arrival, then after start_firing runs to firing spots from dest_positions,
/// crouching behind blockers or leaving pillars before firing and moving on.
/// </summary>
public class enemy_movement1 : MonoBehaviour {

    public Animator anim;
    private Transform player_look_pos;

    /// <summary>
    /// -1 means no slot is held yet; the distributor treats -1 as nothing to release.
    /// </summary>
    int receive_pos_wand = -1;
    int receive_pos_firing = -1;
    /// <summary>
    /// True until the first start_firing call, which makes the one-time request for a firing slot.
    /// </summary>
    bool is_firing_mode_already_on = true;

    // position distributor's script
    position_distributor pos_dest;
    // single position distributor
    dest_positions dest_positions_script;
    enemy_damage en_dam;

    bool firsttime_look_towards_player_bool = true;

	void Start () {
        Debug.Log(this.gameObject.name);
        anim = GetComponentInChildren<Animator>();
        navmesh = GetComponent<NavMeshAgent>();
        en_dam = this.gameObject.GetComponent<enemy_damage>();
        pos_dest = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
        player_look_pos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        get_destination_position_script();
        pos_dest.get_random_position(this,receive_pos_wand);
    }

    Vector3 target_point_wand;
    Vector3 target_point_firing;
    NavMeshAgent navmesh;
    bool stop_next_pos;
    int counter = 0;
    bool seeing_around = false;
    bool is_soldier_dead = false;
    bool crouching = false;

    void Update () {

        // Runs once on death: stops the agent and returns, so no later step touches a destroyed
        // NavMeshAgent.
        if (en_dam.is_dead == true && is_soldier_dead == false) {
            is_soldier_dead = true;
            stop_nav_mesh();
        } 
        if (is_soldier_dead) {
            return;
        }

        // at every 5 frame
        counter++;
        // Arrival is checked every fifth frame only, to avoid a distance test each frame.
        if (counter >= 5) { 
            counter = 0;
            // if he crossed the destination 
            if (Vector3.Distance(transform.position, target_point_wand) <= 1f) {
                //logic for now is that only one will be free at a time so first reach stops
                if (seeing_around == false && firing_mode_activated == false) {
                    navmesh.ResetPath();
                    navmesh.Stop();

                    //alters between the two animation
                    if (altering_look_here_there == 0) {
                        anim.SetBool("look_here_there", true);
                    } else if(altering_look_here_there == 1) {
                        anim.SetBool("idle_look", true);
                    }
                    //once started it will be continued even if the animation has ended
                    //using the below code
                    //First turns to true and wait for the update function to set false 
                    if (altering_look_here_there == 0) {
                        // seeing_around is set only after the animator has actually entered the
                        // tagged state; setting it earlier would end the look at once, because the
                        // tag check below would still be false.
                        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag")) {
                            seeing_around = true;
                        }
                    }else if (altering_look_here_there == 1) {
                        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag")) {
                            seeing_around = true;
                        }
                    }
                }
            }
        }

        //Seeing around section code
        if (altering_look_here_there == 0) {
            if (seeing_around == true) {
                //once seeing around turned to false uptil the animation has not stopped running
                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag") == false) {
                    seeing_around = false;
                    anim.SetBool("look_here_there", false);
                    altering_look_here_there++;
                    pos_dest.get_random_position(this, receive_pos_wand);
                }
            }

            //One animation had been complete now switching to second animation of looking around
        } else if (altering_look_here_there == 1) {
            if (seeing_around == true) {
                //once seeing around turned to false uptil the animation has not stopped running
                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag") == false) {
                    seeing_around = false;
                    anim.SetBool("idle_look", false);
                    altering_look_here_there = 0;
                    pos_dest.get_random_position(this, receive_pos_wand);
                }
            }
        }

        counter_firing_mode++;
        //code when firing mode activated
        if (counter_firing_mode >= 5) {
            counter_firing_mode = 0;
            // if he crossed the destination 
            if (target_transform_for_firing != null && Vector3.Distance(transform.position, target_point_firing) <= 1f && crouching == false) {
                navmesh.ResetPath();
                navmesh.Stop();
                //setting parameters to false
                anim.SetBool("after_fire_simple_run",false);
                anim.SetBool("scared_run",false);

                // Assumes every firing target carries target_properties; a target without it
                // throws here.
                if (target_transform_for_firing.gameObject.GetComponent<target_properties>().is_blocker) {
                    //goes to blocker crouching first
                    anim.SetBool("crouch",true);
                    anim.SetBool("one_frame",true);
                    anim.SetBool("after_fire_simple_run",false);
                }

                if (target_transform_for_firing.gameObject.GetComponent<target_properties>().is_pillar) {
                    target_pro_script = target_transform_for_firing.gameObject.GetComponent<target_properties>();
                    anim.SetBool("crouch",false);
                    anim.SetBool("idle_pillar", true);
                    navmesh.ResetPath();
                    navmesh.Stop();

                    //once started it will be continued even if the animation has ended
                    //using the below code
                    //First turns to true and wait for the update function to set false 
                    if (anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_for_pillar")) {
                        pillar_bool = true;
                    }
                }

                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag")) {
                    crouching = true;
                }
            }
        }

        // one_time makes this hop to the pillar's new destination run once per pillar visit; it is
        // reset when the soldier leaves the pillar.
        if (pillar_bool == true && one_time == false) {
            rec_pos_pillar = target_pro_script.get_pillar_new_destination();
            // sets destination for the pillar
            navmesh.ResetPath();
            navmesh.SetDestination(rec_pos_pillar.position);
            navmesh.Resume();

            anim.SetBool("idle_pillar",false);
            anim.SetBool("after_pillar_run",true);
            one_time = true;
        }

        counter_pillar++;
        if (counter_pillar >= 5 && pillar_bool == true) {
            counter_pillar = 0;
            // The 2 unit radius is wider than the 1 unit used for firing spots, so the agent
            // counts as arrived short of the exact point.
            if (Vector3.Distance(transform.position, rec_pos_pillar.position) < 2f && pillar_bool == true) {
                gameObject.transform.LookAt(player_look_pos);
                navmesh.ResetPath();
                navmesh.Stop();
                anim.SetBool("after_pillar_run", false); 
                anim.SetBool("start_fire_for_pillar" , true);
                anim.SetBool("one_frame",true);
            }

            // final code after reaching the target or destination
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag")) {
                pillar_check = true;
            }
        }

        if (pillar_bool && pillar_check) {
            // fifteen_times_pillar only counts frames in which the firing state is not playing, so
            // fifteen such frames end the pillar firing.
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag") == false) {
                if (firsttime_look_towards_player_bool) {
                    gameObject.transform.LookAt(player_look_pos);
                    firsttime_look_towards_player_bool = false;
                }
                fifteen_times_pillar++;
                anim.SetBool("crouch", false);

            }
        }

        // After fifteen counted frames the soldier runs on at speed 4 and asks for a new firing
        // slot, passing the old index so it is freed.
        if (fifteen_times_pillar == 15) {
            anim.SetBool("one_frame",false);
            fifteen_times_pillar = 0;
            anim.SetBool("start_fire_for_pillar" , false);
            anim.SetBool("after_fire_simple_run",true);
            navmesh.speed = 4;
            pillar_bool = false;
            one_time = false;
            pillar_check = false;
            // calling back the position distribution system
            dest_positions_script.get_random_position_for_firing(this,receive_pos_firing);       
        }

        // crouching is cleared in the same frame fifteen_times is raised, so in this path the
        // count rises by one for each entry into firing.
        if (crouching) {
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag") == false) {
                if (firsttime_look_towards_player_bool) {
                    gameObject.transform.LookAt(player_look_pos);
                    firsttime_look_towards_player_bool = false;
                }
                fifteen_times++;
                crouching = false;
                anim.SetBool("crouch",false);
            }
        }

        if (fifteen_times == 15) {
            anim.SetBool("one_frame",false);
            fifteen_times = 0;
            anim.SetBool("start_fire_for_pillar" , false);
            anim.SetBool("after_fire_simple_run",true);
            navmesh.speed = 4;
            crouching = false;
            anim.SetBool("after_fire_simple_run",true);
            // calling back the position distribution system
            // as he is not a pillar who can leave after fire is completed
            dest_positions_script.get_random_position_for_firing(this,receive_pos_firing);

        }
	}

    /// <summary>
    /// stop_next_pos is set by start_firing, so wander targets that arrive late are ignored.
    /// </summary>
    void move_next_target() {
        if (stop_next_pos == false) {
            navmesh.SetDestination(target_transform.position);
            navmesh.Resume();
            target_point_wand = target_transform.position;
        }
    }
    void move_firing_positions() {
        if (firing_mode_activated == true) {
            anim.SetBool("scared_run", true);
        }
        anim.SetBool("crouch",false);
        navmesh.SetDestination(target_transform_for_firing.position);
        crouching = false;
        navmesh.Resume();
        target_point_firing = target_transform_for_firing.position;
    }

    /// <summary>
    /// Stops and clears the path only while the agent still has one; on death it also removes the
    /// agent and disables this script, path or not.
    /// </summary>
    public void stop_nav_mesh() {
        if (navmesh != null) {
            if (navmesh.hasPath == true) {
                navmesh.Stop();
                navmesh.ResetPath();
            }
            if (en_dam.is_dead == true) {
                navmesh.enabled = false;
                Destroy(navmesh);
                this.enabled = false;
            }
        }
    }

    //we know all the conditions that wanted to start firing has been activated
    bool firing_mode_activated = false;
    public void start_firing() {
        anim.SetBool("after_fire_simple_run",false);
        anim.SetBool("look_here_there", false);
        anim.SetBool("idle_look", false);
        anim.SetBool("scared_run", true);
        firsttime_look_towards_player_bool = true;
        firing_mode_activated = true;
        stop_next_pos = true;

        //scared running to wards one of the firing position
        //one within the loop will be independently selected
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("hit_tag") == false) {
            anim.SetBool("scared_run", true);
        }
        
        // for only once in the whole working of this script
        if (is_firing_mode_already_on == true) {
            get_destination_position_script();
            is_firing_mode_already_on = false;
            firsttime_look_towards_player_bool = true;
            dest_positions_script.get_random_position_for_firing(this, receive_pos_firing);
        }
    }


    int altering_look_here_there = 0;
    Transform target_transform;
    /// <summary>
    /// Wander callback from position_distributor; ignored once firing mode is on.
    /// </summary>
    public void set_next_firing_pos(Transform next_position,int next_point_index) {
        if (firing_mode_activated == false) {
            target_transform = next_position;
            receive_pos_wand = next_point_index;
            move_next_target();
        }
    }
    Transform target_transform_for_firing;
    /// <summary>
    /// Can be called while a wander move is in flight.
    /// </summary>
    public void set_next_firing_pos_for_firing(Transform next_position,int next_point_index) {
        target_transform_for_firing = next_position;
        receive_pos_firing = next_point_index;

        // just to avoid any collision between assigning the wandering position and then changing them with the 
        // above function
        Invoke("move_firing_positions",0.1f);
    }

    public void get_destination_position_script() {
        if (dest_positions_script == null) {
            dest_positions_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();
        }
    }

    bool pillar_bool = false;
    int counter_firing_mode = 0;
    target_properties target_pro_script;
    int counter_pillar = 0;
    int fifteen_times_pillar = 0;
    int fifteen_times = 0;

    bool one_time = false;
    bool pillar_check = false;
    Transform rec_pos_pillar;

    public void golden_shot_stop_navmesh_agent() {
        navmesh.ResetPath();
        navmesh.Stop();
    }
}
