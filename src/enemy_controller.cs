/*
 * Drives a soldier that shoots at the player with legacy Animation clips and takes damage from
 * several sources until it dies. Start finds the player, camera, destination list and GUI by tag.
 * Paratroopers are lifted in Awake and descend to their spawn point in Update before firing, while
 * ground soldiers start firing when start_shooting is called. Update keeps replaying the current
 * clip and fires a bullet each time the firing clip restarts. Every damage path lowers
 * health_value and reports it to the health display; at zero or below it switches to a death clip
 * and calls died_actions, which counts the kill and destroys the object four seconds later.
 */
using UnityEngine;
using System.Collections;

public class enemy_controller : MonoBehaviour
{
    GameObject player;            //Player object
    Vector3 player_pos;           //Player position

    public Transform cam_transform;
    dest_positions dest_script;

    UnityEngine.AI.NavMeshAgent agent;

    bool is_running;
    public string[] animations;
    string current_animation;

    bool is_dead;
    int health_value = 100;

    public Animation anim;

    public GameObject bullet_prefab;
    public Transform bullet_fire_pos;

    public GameObject blood_prefab;
    public Transform blood_ins_pos;

    public GameObject air_strike_explosion;
    public GameObject arrow_ptr;

    public GameObject health_dis_contrl;

    [HideInInspector]
    public int my_pos_id = -1;

    Vector3 target_point;
    int counter;
    bool is_soldier_dead;

    [Header("For Paratrooper Only")]
    [Header("*************")]
    public bool is_paratrooper;
    public GameObject parachute_obj;

    int bullet_count;

    InGameGUI gui_script;


    Rigidbody gameobject_rigid;

    /// <summary>
    /// Awake runs before Start, so the landing point is taken from the placed position, 0.3 units
    /// below it, before the soldier is lifted 50 units above it.
    /// </summary>
    void Awake()
    {
        if (!is_paratrooper) return;
        target_point = new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z);
        transform.position = new Vector3(transform.position.x, transform.position.y + 50, transform.position.z);
    }
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        player_pos = player.transform.position;

        cam_transform = Camera.main.transform;

        dest_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();

        // An id still at -1, or one larger than the number of destination positions, is replaced
        // with a random index from 0 up to one less than that number.
        if (my_pos_id == -1 || my_pos_id > dest_script.dest_pos.Length)
            my_pos_id = Random.Range(0, dest_script.dest_pos.Length);

        is_running = true;


        // Ground soldiers keep a zero target_point; only the paratrooper branch in Update reads
        // it.
        if (!is_paratrooper)
            target_point = Vector3.zero;

        // The clip at index 7 plays first; the code reads indices 4 to 7 of animations, so the
        // array needs at least eight entries.
        anim.CrossFade(animations[7], 0.01f);
        current_animation = animations[7];

        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();

        if (GameManager.level_no <= 9 && arrow_ptr != null)
        {
            arrow_ptr.SetActive(true);
        }

        transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);

        gameobject_rigid = GetComponent<Rigidbody>();
    }


    void Update()
    {
        // While dead, or while the GUI mode is anything but 0, nothing below runs. A dead
        // paratrooper instead hides its parachute, and its body is made non-kinematic with gravity
        // so it falls.
        if (is_dead || gui_script.Mode != 0)
        {

            if (is_paratrooper && is_dead)
            {
                if (parachute_obj != null && parachute_obj.activeSelf)
                    parachute_obj.SetActive(false);

                if (!gameobject_rigid.useGravity)
                {
                    gameobject_rigid.isKinematic = false;
                    gameobject_rigid.useGravity = true;
                }

            }

            return;
        }


        if (is_running)
        {
            // The descent step runs only on every fifth frame, moving at most 45 times that
            // frame's deltaTime toward target_point and facing the player's position as it was
            // recorded in Start.
            counter++;
            if (counter >= 5)
            {
                counter = 0;

                if (is_paratrooper)
                {
                    transform.position = Vector3.MoveTowards(transform.position, target_point, 45 * Time.deltaTime);

                    float target_distance = Vector3.Distance(target_point, transform.position);

                    transform.LookAt(player_pos);

                    // Within 0.2 units of the landing point the firing coroutine starts, and it
                    // switches to the firing clip after half a second.
                    if (target_distance <= 0.2f)
                    {
                        StartCoroutine("start_shooting_paraTrooper");

                        if (parachute_obj != null)
                            parachute_obj.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Once firing, the soldier turns toward player_pos each frame.
            transform.LookAt(player_pos);
        }




        // The current clip is started again whenever it has stopped, so it repeats. Each time the
        // firing clip at index 5 restarts and no golden bullet is active, one bullet is spawned.
        if (!anim.IsPlaying(current_animation))
        {
            anim.CrossFade(current_animation, 0.01f);
            if (current_animation == animations[5] && !golden_effect_controller.is_golden_bullet)
            {
                GameObject bullet = Instantiate(bullet_prefab, bullet_fire_pos.position, Quaternion.identity);
                enemy_bullet_mover bullet_mover = bullet.GetComponent<enemy_bullet_mover>();
                // The bullet aims near the camera. The x offset is a whole number from -2 to 1,
                // because integer Random.Range excludes its top value, and the y offset lies
                // between -1.5 and 0.5. Every fifth bullet, such as the 5th and the 10th, aims at
                // player_pos instead.
                bullet_mover.target = new Vector3(cam_transform.position.x + Random.Range(-2, 2), cam_transform.position.y + Random.Range(-1.5f, 0.5f), cam_transform.position.z);
                bullet_count++;
                if (bullet_count % 5 == 0)
                    bullet_mover.target = player_pos;
            }
        }

    }

    IEnumerator start_shooting_paraTrooper()
    {
        yield return new WaitForSeconds(0.5f);
        is_running = false;
        current_animation = animations[5];
    }

    public void start_shooting()
    {
        if (is_paratrooper) return;
        is_running = false;
        current_animation = animations[5];
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            Damage damage = other.gameObject.GetComponent<Damage>();

            // A bullet with a Damage component subtracts its value, and a value over 80 also sends
            // explode with this position to every other object tagged enemy_soldier. Those
            // soldiers lose 100 health if they are within 15 units. A bullet without the component
            // costs 50 health.
            if (damage != null)
            {
                health_value -= damage.Damage;
                health_dis_contrl.SendMessage("change_health", health_value);

                if (damage.Damage > 80)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
                    if (enemies.Length > 0)
                    {
                        foreach (GameObject enemy in enemies)
                        {
                            if (enemy != null && enemy != this.gameObject)
                            {
                                enemy.SendMessage("explode", transform.position);
                            }
                        }
                    }
                }

            }
            else
            {
                health_value -= 50;
                health_dis_contrl.SendMessage("change_health", health_value);
            }

            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);

            // is_soldier_dead stops the death sequence from running twice; after it runs, the
            // bullet receives an Active message.
            if (health_value <= 0 && !is_soldier_dead)
            {
                is_dead = true;
                anim.Stop();
                anim.CrossFade(animations[4], 0.1f);
                current_animation = animations[4];


                died_actions();
                other.gameObject.SendMessage("Active");
            }
        }




    }

    public void damage()
    {
        if (is_soldier_dead) return;

        // A single call takes 200 health, twice the starting value of 100.
        health_value -= 200;
        health_dis_contrl.SendMessage("change_health", health_value);

        Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);

        if (health_value <= 0)
        {
            is_dead = true;
            anim.CrossFade(animations[4], 0.01f);
            current_animation = animations[4];

            died_actions();
        }

    }

    public void damage_is(float damage_done)
    {
        if (is_soldier_dead) return;

        // The cast drops the fraction, so a damage of 12.9 removes 12 health.
        health_value -= (int)damage_done;
        health_dis_contrl.SendMessage("change_health", health_value);

        Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);

        if (health_value <= 0)
        {
            is_dead = true;
            anim.CrossFade(animations[4], 0.01f);
            current_animation = animations[4];

            died_actions();
        }

    }

    public void explode(Vector3 point)
    {
        if (!is_soldier_dead && Vector3.Distance(transform.position, point) <= 15)
        {
            // The rigidbody becomes a non-kinematic body under gravity so the blast can move it; a
            // death here plays the clip at index 6 at 0.8 speed.
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().useGravity = true;
            health_value -= 100;
            health_dis_contrl.SendMessage("change_health", health_value);

            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);

            if (health_value <= 0)
            {
                is_dead = true;
                anim.GetComponent<Animation>()[animations[6]].speed = 0.8f;
                anim.CrossFade(animations[6], 0.01f);
                current_animation = animations[6];

                died_actions();
            }
        }
    }

    public void die_with_air_strike()
    {
        if (is_soldier_dead) return;

        // Subtracting 1000 kills any soldier with 1000 health or less, and the optional explosion
        // effect is spawned at the body.
        health_value -= 1000;
        health_dis_contrl.SendMessage("change_health", health_value);

        Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);

        if (health_value <= 0)
        {
            is_dead = true;
            anim.CrossFade(animations[4], 0.01f);
            current_animation = animations[4];

            if (air_strike_explosion != null)
                Instantiate(air_strike_explosion, transform.position, Quaternion.identity);

            died_actions();
        }

    }

    public void died_actions()
    {
        // The dead flag blocks the later damage calls that check it. The new tag keeps the soldier
        // out of searches for its previous tag, and the four second delay leaves time for the
        // death clip.
        is_soldier_dead = true;
        gameObject.tag = "dead_soldier";
        GameManager.soldier_killed += 1;
        GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>().update_soldier_killed();

        Destroy(gameObject, 4f);
    }

    public void my_spawn_id(int id)
    {
        // If this is called before Start, Start keeps the given id as long as it is in range.
        my_pos_id = id;
    }
}
