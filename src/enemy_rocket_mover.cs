/*
 * Moves an enemy bullet or rocket toward target at 150 units per second and destroys it on
 * arrival. An arriving rocket enables camera shake and deals 7 damage to the player one time in
 * four, since Random.Range(1, 5) gives 1 to 4. A bullet's damage is set to 10 in Start; any object
 * tagged Player that it touches receives make_damage with that value.
 */
using UnityEngine;

public class enemy_rocket_mover : MonoBehaviour
{
    public float damage = 2;
    public GameObject hit_particles;

    [HideInInspector]
    public Vector3 target;

    public bool is_rocket;

    private void Awake()
    {
        // Instantiate runs Awake before the spawner can set target, so the LookAt in Start is the
        // one that faces the assigned point.
        transform.LookAt(target);
    }
    void Start()
    {
        if (!is_rocket)
            define_damage();

        transform.LookAt(target);
    }

    // Update is called once per frame
    void Update()
    {
        // A zero target keeps the projectile still. MoveTowards lands exactly on target once it is
        // within one step, so the equality check succeeds.
        if (target != Vector3.zero)
        {
            if (transform.position == target)
            {
                if (is_rocket)
                {
                    Camera.main.GetComponent<RFX4_CameraShake>().enabled = true;

                    int rand = Random.Range(1, 5);
                    if (rand == 3 && GameObject.FindGameObjectWithTag("Player") != null && GameObject.FindGameObjectWithTag("Player").GetComponent<player_damage_controller>() != null)
                    {
                        GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", 7);
                    }
                }

                Destroy(gameObject);
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, target, 150 * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.SendMessage("make_damage", damage);
        }


        if (other.CompareTag("base") && is_rocket)
        {
            gameObject.SendMessage("show_explosion");
            gameObject.SendMessage("Active");
        }

    }

    public void define_damage()
    {
        damage = 10;
    }

}
