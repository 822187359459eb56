/*
 * Turns a barrel or tank into an explosive object. Damage goes through explode_barrel and an air
 * strike through die_with_air_strike; either way it spawns effects, plays a sound and starts
 * check_and_strike. That coroutine waits one frame, damages enemy soldiers by distance, changes
 * the music and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class on_barrel_explode : MonoBehaviour
{
    public GameObject destroy_prefab;           //The thing we will spawn when destroyed
    /// <summary>
    /// Soldiers closer than min_explode_distance take 1000 damage, those under this distance take
    /// 50, and those farther take none.
    /// </summary>
    private float max_explode_distance = 7;
    private float min_explode_distance = 2;
    public bool is_barrel;
    public bool is_tank;
    public GameObject explosion_particles;
    /// <summary>
    /// Running total across hits; only tanks check it, while barrels explode on the first hit.
    /// </summary>
    private float overall_damage;
    public bool is_truck;
    void Start ()
    {
        // Detaching keeps the object at its world position, so it is no longer moved or destroyed
        // with its former parent.
        transform.parent = null;
	}

    public void die_with_air_strike()
    {
        Instantiate(explosion_particles, transform.position, transform.rotation);
        if(is_tank)
        {
            Instantiate(destroy_prefab, transform.position, Quaternion.identity);
            // Clearing the tag before CheckForWaves means tag lookups no longer find this tank.
            tag = "Untagged";
            GameObject.FindGameObjectWithTag("env").SendMessage("CheckForWaves");
        }
        if(GameObject.FindGameObjectWithTag("interactive_sound") != null)
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
        StartCoroutine(check_and_strike());
    }
    public void TakeDamage(int damage)
    {
        overall_damage = overall_damage + damage;
        if(is_tank)
        {
            // For example, hits of 120, 120 and 80 total 320, so the third hit explodes the tank.
            if (overall_damage >= 300 && is_tank)
                explode_barrel();
        }
        if(is_barrel)
        {
            explode_barrel();
        }
    }
    public void explode_barrel()
    {
        Instantiate(explosion_particles, transform.position, transform.rotation);
        if(is_barrel)
            Instantiate(destroy_prefab, transform.position, Quaternion.identity);
        if (is_tank)
        {
            Instantiate(destroy_prefab, transform.position, Quaternion.identity);
            tag = "Untagged";
            GameObject.FindGameObjectWithTag("env").SendMessage("CheckForWaves");
        }
        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
        StartCoroutine(check_and_strike());
    }
    IEnumerator check_and_strike()
    {
        yield return null;
        foreach (GameObject soldier in GameObject.FindGameObjectsWithTag("enemy_soldier"))
        {
            if (soldier != null)
            {
                float distance = Vector3.Distance(soldier.transform.position, transform.position);
                // For example, a soldier 5 units away fails the under-2 test but is under 7, so it
                // takes 50.
                if (distance < min_explode_distance && soldier != null)
                {
                    soldier.SendMessage("damage_is", 1000f);
                }
                else if (distance < max_explode_distance && soldier != null)
                {
                    soldier.SendMessage("damage_is", 50f);
                }
                // Every soldier found is alerted, whether in range or not, and a soldier without
                // the handler raises no error.
                soldier.SendMessage("start_shooting", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
        if (GameObject.FindGameObjectWithTag("ingame_music") != null)
            GameObject.FindGameObjectWithTag("ingame_music").SendMessage("change_music", 2);
        Destroy(gameObject);
    }
}
