/*
 * Holds health for an enemy driven by an Animator and a NavMeshAgent, and turns damage into hit
 * reactions or death. damage_is is the shared damage entry point, and the air strike and barrel
 * calls pass 1000 to it. While the enemy survives, the hit is forwarded to whichever of
 * enemy_movement2 or enemy_attacking_1 is active. At zero health or below, died_actions frees the
 * enemy's position slot, stops its movement, marks it dead, counts the kill and destroys the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class enemy_damage : MonoBehaviour
{


    public bool testing_new_enemy;

    public GameObject raggdoll_prefab;
    bool state_is;

    [HideInInspector]
    public bool is_dead;


    NavMeshAgent navmesh;
    int health_value = 100;
    int spawn_id_is;

    public GameObject blood_prefab;
    public GameObject explosion_prefeb;

    public GameObject health_dis_contrl;

    public Animator animator;
    public GameObject barrel_explosion;

    public GameObject body_parts;

    public GameObject explosion;

    [HideInInspector]
    public int text_no;

    // Use this for initialization
    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        navmesh = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// Once is_dead is set, later calls change nothing. In the testing_new_enemy branch a ragdoll
    /// is spawned at death and no hit reaction is sent to the movement scripts.
    /// </summary>
    public void damage_is(float damage_done)
    {

        if (!is_dead)
        {
            health_value -= (int)damage_done;

            if (testing_new_enemy)
            {
                Instantiate(blood_prefab, transform.position, Quaternion.identity);
                health_dis_contrl.SendMessage("change_health", health_value);
                if (health_value <= 0)
                {
                    Instantiate(raggdoll_prefab, transform.position, transform.rotation);
                    is_dead = true;
                    died_actions();

                }

            }
            else
            {
                Instantiate(blood_prefab, transform.position, Quaternion.identity);
                health_dis_contrl.SendMessage("change_health", health_value);
                if (health_value <= 0)
                {
                    is_dead = true;
                    died_actions();
                }
                else
                {
                    if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled)
                    {
                        GetComponent<enemy_movement2>().hit_play_2();
                    }

                    if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled)
                    {
                        GetComponent<enemy_attacking_1>().play_hit_2();
                    }
                }
            }
        }
    }

    public void died_actions()
    {
        // The slots are released before the movement scripts are disabled, because each release is
        // guarded by isActiveAndEnabled and would be skipped once the script is off.
        if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled)
        {
            GetComponent<enemy_movement2>().release_position();
        }

        if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled)
        {
            GetComponent<enemy_attacking_1>().release_position();
        }

        if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled)
        {
            GetComponent<enemy_movement2>().enabled = false;
        }

        if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled)
        {
            GetComponent<enemy_attacking_1>().enabled = false;
        }

        // The dead bool and the new tag are set before destroy_me, which removes the object at the
        // end of the frame.
        navmesh.isStopped = true;
        animator.SetBool("dead", true);
        gameObject.tag = "dead_soldier";
        GameManager.soldier_killed += 1;
        GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>().update_soldier_killed();

        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_you_spotted");
        }

        // Only the non-testing branch spawns the explosion and the body parts; the testing branch
        // has already spawned a ragdoll in damage_is.
        if (testing_new_enemy)
        {

            destroy_me();
        }
        else
        {
            Instantiate(explosion, transform.position, transform.rotation);
            Instantiate(body_parts, transform.position, transform.rotation);
            destroy_me();
        }
    }

    public void destroy_me()
    {
        Destroy(gameObject);
    }

    public void die_with_air_strike()
    {
        // The explosion effect is spawned even when the enemy was already dead and damage_is
        // changed nothing.
        damage_is(1000);

        Instantiate(explosion_prefeb, transform.position, Quaternion.identity);
    }


    public void start_shooting()
    {
        // enemy_movement1 is used whenever it is present, enabled or not, while enemy_movement2 is
        // used only when it is active.
        if (GetComponent<enemy_movement1>() != null)
        {
            GetComponent<enemy_movement1>().start_firing();
            animator.SetBool("scared_run", true);

        }
        if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled)
        {
            GetComponent<enemy_movement2>().start_action();
        }

    }


    public void my_spawn_id()
    {
    }


    public void golden_shot_stop_navmesh_agent()
    {
        // The animator gets StopPlayback, and each active movement script stops its own agent.
        if (animator != null)
        {
            animator.StopPlayback();
        }

        if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled)
        {
            GetComponent<enemy_movement2>().stop_movement();
        }

        if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled)
        {
            GetComponent<enemy_attacking_1>().stop_movement();
        }
    }

    public void die_with_barrel_explosion()
    {
        damage_is(1000);
    }

}
