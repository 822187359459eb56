/*
 * Runs an enemy boat that turns its turret toward the player every frame and fires rockets at
 * random intervals. Update starts the Shoot coroutine whenever can_shoot is set. Shoot waits,
 * fires through boat_Attack and re-arms can_shoot, so only one Shoot runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy_boat_attacking : MonoBehaviour {
    public float firerate = 5f;
    public GameObject bullet_prefab;
    public Transform bullet_fire_pos;
    int bullet_count;
    Transform cam_transform;
    int max_shooting_allowed = 5;
    bool can_shoot = true;
    public GameObject Tank_Turret;

    Transform target_transform;
    Transform player_transform;
    interactive_sound_player sound_manager;
    
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {

        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        cam_transform = Camera.main.transform;
        sound_manager = GameObject.FindGameObjectWithTag("interactive_sound").GetComponent<interactive_sound_player>();
    }

    void Update()
    {
        Quaternion _lookRotation = Quaternion.LookRotation(player_transform.position - Tank_Turret.transform.position);
        Tank_Turret.transform.rotation = Quaternion.Slerp(Tank_Turret.transform.rotation, _lookRotation, 5.0f * Time.deltaTime);  
        if (can_shoot)
        {
            can_shoot = false;
            StartCoroutine("Shoot");
        }
    }

    IEnumerator Shoot()
    {
        // The wait is a random float from 1 s to firerate; with the default of 5, that is 1 to 5
        // s.
        float time = Random.RandomRange(1f, firerate);
        yield return new WaitForSeconds(time);
        // Player and camera references are fetched again before each shot.
        choose_random_target_boat();
        boat_Attack();
        can_shoot = true;
    }

    void choose_random_target_boat()
    {
        player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        cam_transform = Camera.main.transform;
    }

    public void boat_Attack()
    {
            start_attack();
            // During the golden bullet effect no rocket is fired, but the coroutine still re-arms,
            // so firing resumes when the effect ends.
            if (!golden_effect_controller.is_golden_bullet)
            {
                enemy_rocket_mover rocket = Instantiate(bullet_prefab, bullet_fire_pos.position, Quaternion.identity).GetComponent<enemy_rocket_mover>();
                sound_manager.play_rocket_sound();
                // The aim matches the soldiers: x jitter of -2 to 1 from the integer overload and
                // y from -1.5 to 0.5. Every 5th rocket fired goes straight at the player position.
                rocket.target = new Vector3(cam_transform.position.x + Random.Range(-2, 2), cam_transform.position.y + Random.Range(-1.5f, 0.5f), cam_transform.position.z);
                bullet_count++;
                if (bullet_count % 5 == 0)
                {

                    rocket.target = player_transform.position;
                }
            }
    }

    public void start_attack() {
        max_shooting_allowed = Random.Range(5, 15);
    }
}
