/*
 * Moves a drone between random children of the drone_moving_container object while it keeps
 * turning to face the player. Start loads the waypoints and starts the first pick. Update moves
 * toward the target and, on arrival, clears is_moving and starts next_pt, which waits 1 s and then
 * sets a new target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class drone_moving : MonoBehaviour
{
    Transform[] way_points;
    int current_pt = -1;
    float speed = 5.0f;
    GameObject player;
    Vector3 current_target;
    bool is_moving;
    float damping = 0.9f;
    bool is_effect_called;
    int frame_counter;
    Vector3 final_target;
    // Use this for initialization
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        get_trans_container();
        StartCoroutine(next_pt());
    }

    // Update is called once per frame
    void Update()
    {
        if (is_moving)
        {
            // The drone turns to face the player, not the waypoint, and slides straight to the
            // waypoint with MoveTowards at 5 units per second.
            Quaternion _lookRotation = Quaternion.LookRotation(player.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * damping);
            transform.position = Vector3.MoveTowards(transform.position, current_target, speed * Time.deltaTime);
            frame_counter++;
            if (frame_counter >= 5)
            {
                frame_counter = 0;
                if (Vector3.Distance(transform.position, current_target) <= 3.3f)
                {
                    // Clearing is_moving makes Update idle during the 1 s wait, so only one
                    // next_pt runs at a time.
                    is_moving = false;
                    StartCoroutine(next_pt());
                    return;
                }
            }
            else if (transform.position == current_target)
            {
                is_moving = false;
                StartCoroutine(next_pt());
            }
        }
    }
    IEnumerator next_pt()
    {
        yield return new WaitForSeconds(1f);
        int new_pt;
        do
        {
            // Index 0 is the container itself, which GetComponentsInChildren includes, so it is
            // skipped unless the range is empty; the draw repeats until it differs from the
            // previous waypoint.
            new_pt = Random.Range(1, way_points.Length);
            if (new_pt >= way_points.Length)
            {
                new_pt = 0;
            }
        } while (new_pt == current_pt);

        current_pt = new_pt;
        current_target = way_points[current_pt].position;
        is_moving = true;
    }
    public void get_trans_container()
    {
        if (GameObject.FindGameObjectWithTag("drone_moving_container") != null)
        {
            way_points = GameObject.FindGameObjectWithTag("drone_moving_container").GetComponentsInChildren<Transform>();
        }
        else
        {
            Debug.Log("Drone Container Could not found");
        }
    }
}
