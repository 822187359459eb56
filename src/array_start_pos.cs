/*
 * Holds a level layout's enemy spawn points and tuning values, and in Awake moves the object
 * tagged Player to player_start_pos.
 */
using UnityEngine;

public class array_start_pos : MonoBehaviour {

    public Transform[] array_enemy_pos;
    public int[] level_elements;
    public Transform player_start_pos;

    //bird boat and chase values declaration
    public Vector3 rot_x_limits = new Vector3(-360,360,0);
    public Vector3 rot_y_limits = new Vector3(20,-20,0);
    public Vector2 speed_of_bird = new Vector2(3.5f,5);
    public float speed_of_chasing = 4f;
    /// <summary>
    /// env_start_meta reads this flag to pin fog density to its lower bound.
    /// </summary>
    public bool should_not_fog;

    void Awake () {
        GameObject.FindGameObjectWithTag("Player").transform.position = player_start_pos.position;
    }

	void Start () {

	}
}
