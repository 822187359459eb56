/*
 * Applies area damage after a rocket hit. rocket_hit moves this object to the hit point and spawns
 * an explosion, and a coroutine one frame later scans four tagged groups by distance from that
 * point. Soldiers and boats within max_explode_distance take 1500 in both rings, and destructible
 * objects receive dec_health. Objects tagged Enemy take 1500 inside min_explode_distance but only
 * 50 between the two radii. All damage is sent by SendMessage, which by default reports an error
 * when the target has no matching method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class rocket_damage_controller : MonoBehaviour
{

    public GameObject explosion;
    float damage_is;
    /// <summary>
    /// Outer ring radius; a target at exactly this distance is missed because the checks use a
    /// strict less-than.
    /// </summary>
    public float max_explode_distance = 15.0f;
    /// <summary>
    /// Inner ring radius. It is 0 unless set in the inspector, and then no target can fall inside
    /// it, so only the outer ring applies.
    /// </summary>
    public float min_explode_distance;

    void Start()
    {
        
    }

    void Update()
    {

    }
    public void rocket_hit(Transform pos)
    {

        Debug.Log("here");
        this.transform.position = pos.position;
        Instantiate(explosion, pos.position, Quaternion.identity);
        StartCoroutine(check_and_strike());

    }

    IEnumerator check_and_strike()
    {
        yield return null;

        GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");


        int s;
        for (s = 0; s < enemy_soldiers.Length; s++)
        {
            if (enemy_soldiers[s] != null)
            {
                // Distance is measured from this object, which rocket_hit moved to the hit point.
                float distance = Vector3.Distance(enemy_soldiers[s].transform.position, transform.position);

                if (distance < min_explode_distance && enemy_soldiers[s] != null)
                {
                    damage_is = 1500f;
                    enemy_soldiers[s].SendMessage("damage_is", damage_is);
                }
                else if (distance < max_explode_distance && enemy_soldiers[s] != null)
                {
                    enemy_soldiers[s].SendMessage("damage_is", 1500f);
                }
            }
        }

        GameObject[] distructable_obj = GameObject.FindGameObjectsWithTag("distructable_obj");


        for (s = 0; s < distructable_obj.Length; s++)
        {
            if (distructable_obj[s] != null)
            {
                float distance = Vector3.Distance(distructable_obj[s].transform.position, transform.position);

                if (distance < min_explode_distance && distructable_obj[s] != null)
                {
                    damage_is = 1500f;
                    // Both rings send the same parameterless dec_health call.
                    distructable_obj[s].SendMessage("dec_health");
                }
                else if (distance < max_explode_distance && distructable_obj[s] != null)
                {
                    distructable_obj[s].SendMessage("dec_health");
                }
            }

        }

        GameObject[] enemy_boats = GameObject.FindGameObjectsWithTag("enemy_boat");


        for (s = 0; s < enemy_boats.Length; s++)
        {
            if(enemy_boats[s] != null)
            {
                float distance = Vector3.Distance(enemy_boats[s].transform.position, transform.position);

                // Boats in both rings take 1500, as soldiers do.
                if (distance < min_explode_distance && enemy_boats[s] != null)
                {
                    damage_is = 1500f;
                    enemy_boats[s].SendMessage("recieve_damage", damage_is);
                }
                else if (distance < max_explode_distance && enemy_boats[s] != null)
                {
                    enemy_boats[s].SendMessage("recieve_damage", 1500f);
                }
            }

        }
        GameObject[] enemy_choppers = GameObject.FindGameObjectsWithTag("Enemy");
        for (s = 0; s < enemy_choppers.Length; s++)
        {
            if (enemy_choppers[s] != null)
            {
                float distance = Vector3.Distance(enemy_choppers[s].transform.position, transform.position);

                if (distance < min_explode_distance && enemy_choppers[s] != null)
                {
                    damage_is = 1500f;
                    enemy_choppers[s].SendMessage("damage_is", damage_is);
                }
                else if (distance < max_explode_distance && enemy_choppers[s] != null)
                {
                    // Example with min 5 and max 15: a chopper 3 units away takes 1500, one 10
                    // units away takes 50, and one 20 units away takes nothing.
                    enemy_choppers[s].SendMessage("damage_is", 50f);
                }
            }
        }
    }
}
