/*
 * Moves a vehicle back and forth between two waypoints chosen by a spawn index, and lets its
 * weapon fire only while it is parked. set_spawn_id sets the first target, an entry in end_pos's
 * list, and Update drives toward whatever target is current. On arrival AssignPosition flips
 * direction and MoveWithDelay resumes driving after five seconds. damage_is lowers health and,
 * once health falls below zero, counts the kill, spawns wreck and explosion prefabs and removes
 * the object.
 */
using UnityEngine;
using System.Collections;

public class Humvee_Mover : MonoBehaviour {

	/// <summary>
	/// The inspector value is overwritten with 4 in Start.
	/// </summary>
	public int speed = 15;
	bool is_destroyed;
    public GameObject weapon;
    enemy_weapon_controller weapon_script;
    /// <summary>
    /// Because the check below uses a strict less-than, total damage of 6 is needed to destroy it:
    /// 5 - 6 = -1.
    /// </summary>
    int total_health = 5;
    public GameObject air_strike_explosion;
    public GameObject Destroyed_Humvee;
    public bool canProceed = true;
    /// <summary>
    /// Arrival radius: once closer than 2 units to the target, the vehicle stops and picks the
    /// opposite waypoint.
    /// </summary>
    float distance_check = 2.0f;
    bool is_forward = true;

    int index;
    GameObject nextposition;
    class_of_trans start_pos;
    class_of_trans end_pos;
    int my_pos_id;
    public bool can_shoot;

    void Awake ()
    {
        
    }

	void Start ()
    {
       
        is_destroyed = false;
		speed = 4;
        start_pos = GameObject.FindGameObjectWithTag("humvee_spawn_pos").GetComponent<class_of_trans>();
        end_pos = GameObject.FindGameObjectWithTag("humvee_end_pos").GetComponent<class_of_trans>();

        weapon_script = weapon.GetComponent<enemy_weapon_controller>();
    }

    public void set_spawn_id(int id)
    {
        my_pos_id = id;
        is_forward = true;
        // set_spawn_id may run before Start, so both waypoint lists are looked up here as well if
        // they are still unset.
        if (!start_pos)
        {
            start_pos = GameObject.FindGameObjectWithTag("humvee_spawn_pos").GetComponent<class_of_trans>();
        }
        if (!end_pos)
        {
            end_pos = GameObject.FindGameObjectWithTag("humvee_end_pos").GetComponent<class_of_trans>();
        }

        // The first leg always heads to the end waypoint with this index, so the index must be
        // valid in that list.
        nextposition = end_pos.trasn[my_pos_id].gameObject;
        canProceed = true;
    }
    // Update is called once per frame
    void Update ()
    {
		if (canProceed)
        {
           
            // Firing stays disabled for the whole time the vehicle is driving.
            can_shoot =  false;
            weapon_script.can_fire = false; 
            float step = Time.deltaTime * speed;

            transform.position = Vector3.MoveTowards(transform.position, nextposition.transform.position, step);

            var targetRotation = Quaternion.LookRotation(nextposition.transform.position - transform.position);
            // The fixed 0.03 Slerp factor turns the vehicle gradually each frame, so the turn rate
            // depends on frame rate.
            transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation, 0.03f);

           // On arrival the vehicle stops, enables firing and picks the next target; canProceed
           // stays false until MoveWithDelay sets it again.
           if(Vector3.Distance(transform.position,nextposition.transform.position) < distance_check)
            {
                can_shoot = true;
                weapon_script.can_fire = true;
                canProceed = false;
                AssignPosition();
            }
        }
	}
    void AssignPosition()
    {
        
        // Targets alternate: after the end waypoint it returns to the first child of the start
        // waypoint with the same index, and after that it heads to the end again.
        if (is_forward)
        {
            is_forward = false;
            nextposition = start_pos.trasn[my_pos_id].gameObject.transform.GetChild(0).gameObject;

        }
        else
        {
            is_forward = true;
            nextposition = end_pos.trasn[my_pos_id].gameObject;
        }
        StartCoroutine(MoveWithDelay());
    }

    public IEnumerator MoveWithDelay()
    {
        // The vehicle stays parked and able to fire for five seconds before it drives again.
        yield return new WaitForSeconds(5);
        can_shoot = false;
       weapon_script.can_fire = false; 
        canProceed = true;
    }
    public void explode()
    {
        // Removes the vehicle without counting a kill or spawning any effects.
        if(!is_destroyed)
        {
            Destroy(this.gameObject);
        }
    }
    public void damage_is(int damage_amount)
    {
        if (is_destroyed)
            return;

        total_health = total_health - damage_amount;
        // Health of exactly 0 does not destroy the vehicle; only a negative value does.
        if (total_health < 0 && !is_destroyed)
        {
            if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
            {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_explosion_ship");
            }
            // Set before Destroy so that further hits arriving before the object is gone return
            // early.
            is_destroyed = true;
            GameManager.humvee_destroyed++;
            // The wreck and the explosion are both spawned only when the explosion prefab is
            // assigned.
            if (air_strike_explosion != null)
            {
                Instantiate(Destroyed_Humvee,transform.position,Quaternion.identity);
                Instantiate(air_strike_explosion,transform.position,Quaternion.identity);
            }
            Destroy(this.gameObject);
        }
    }
}
