/*
 * Runs a one-shot air strike. The object places itself on a line through the player, waits 1.5 s,
 * then flies along that line while a coroutine kills enemies it finds by tag. Start sets the path
 * and schedules both the movement unlock and self-destruction. Update then moves the object and
 * starts the kill coroutine once make_runable has opened the gate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class air_strike_movement : MonoBehaviour
{
    Transform player_trans;
    Vector3 start_pos;
    Vector3 final_pos;
    bool can_move;
    bool call_destruction;

    // Use this for initialization
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            player_trans = GameObject.FindGameObjectWithTag("Player").transform;
            // The start point is 50 units back and the end point 150 units ahead along the same
            // direction, so the pass covers 200 units, about 1.7 s at the speed used in Update.
            start_pos = player_trans.position - transform.InverseTransformDirection(Vector3.forward) * 50;
            final_pos = player_trans.position + transform.InverseTransformDirection(Vector3.forward) * 150;
            transform.position = start_pos;
            transform.LookAt(player_trans.position);
            if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
            {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_request_air_support");
            }
            Invoke("make_runable", 1.5f);
            // Both branches destroy the object after 8 s, which also ends the kill coroutine,
            // since that coroutine runs on this object.
            Destroy(gameObject, 8.0f);
        }
        else
        {
            Debug.Log("Player not found");
            Destroy(gameObject, 8.0f);
        }
    }
    void Update()
    {
        if (!can_move) {
            return;
        }
        if (player_trans != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, final_pos, 120.0f * Time.deltaTime);
            // call_destruction makes the kill coroutine start only once, on the first frame after
            // make_runable.
            if (!call_destruction)
            {
                call_destruction = true;
                StartCoroutine(destroy_all_enemies());
            }
        }
    }
    public void make_runable() {
        can_move = true;
    }
    public IEnumerator destroy_all_enemies() {
        GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
        GameObject[] enemy_boat = GameObject.FindGameObjectsWithTag("enemy_boat");
        if (enemy_soldiers.Length != 0)
        {
            foreach (GameObject enemy in enemy_soldiers)
            {
                if(enemy!=null)
                    enemy.SendMessage("die_with_air_strike", SendMessageOptions.DontRequireReceiver);
                // The wait sits outside the null check, so each listed soldier, even one already
                // gone, adds 0.1 s before the boats are reached; 10 soldiers mean 1 s.
                yield return new WaitForSeconds(0.1f);
            }
        }
        if (enemy_boat.Length != 0)
        {
            foreach (GameObject enemy in enemy_boat)
            {
                if(enemy!=null)
                    enemy.SendMessage("Do_Destroy", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(0.1f);
            }
        }

        // This lookup runs only after the staggered waits, so it includes objects tagged since
        // then, and all of them get 10000 damage in the same frame.
        GameObject[] tagged_enemies = GameObject.FindGameObjectsWithTag("Enemy");
        if (tagged_enemies.Length != 0)
        {
            foreach (GameObject enemy in tagged_enemies)
            {
                enemy.SendMessage("damage_is", 10000);
            }
        }
    }
}
