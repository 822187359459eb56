/*
 * Moves an enemy bullet or rocket in a straight line to a target set by the spawner, and applies
 * damage on arrival or contact.
 */
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour {
    [HideInInspector]
    public Vector3 target;

    public float damage = 2;
    
    public bool is_rocket;

    private void Awake()
    {
        Debug.DrawRay(transform.position, target, Color.yellow);
        // Awake runs inside Instantiate, before the spawner assigns target, so the LookAt in
        // Start, which runs later, is the one that aims at the real target.
        transform.LookAt(target);
    }

    private void Start()
    {
        // Plain bullets have damage forced to 2 here, overriding any value set on the prefab;
        // rockets keep theirs.
        if (!is_rocket) {
            define_damage();
        }
        Debug.DrawRay(transform.position, target, Color.yellow);
        transform.LookAt(target);
    }

    void Update()
    {
        // A target left at zero keeps the projectile still.
        if (target != Vector3.zero)
        {
            if (transform.position == target)
            {
                if (is_rocket) {
                    gameObject.SendMessage("show_explosion");
                    // Random.Range(1, 5) returns 1 to 4, so a rocket that reaches its target
                    // damages the player by 7 one time in four.
                    if (Random.Range(1, 5) == 3 && GameObject.FindGameObjectWithTag("Player") != null)
                    {
                        GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", 7);
                    }
                }
                Destroy(gameObject);
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, target, 150 * Time.deltaTime);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.SendMessage("make_damage", damage);
            if (is_rocket) { 
                gameObject.SendMessage("show_explosion");
                gameObject.SendMessage("Active");

            }
        }

        if (other.CompareTag("base"))
        {
            GameObject.FindGameObjectWithTag("Player").SendMessage("MakeBaseDamage", damage);
        }
    }

    public void define_damage() {
        damage = 2;
    }
}
