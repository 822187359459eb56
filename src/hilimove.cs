/*
 * Flies an object between two points and keeps it facing its target. It spawns a blast prefab once
 * per leg, when the remaining distance falls to half the route length. Start places the object at
 * start_point and picks a speed from 10 to 15, but nothing moves until hili_start is called. After
 * that, every arrival calls hili_start again to fly the opposite way, so the object shuttles back
 * and forth without end.
 */
using UnityEngine;

public class hilimove : MonoBehaviour {


    public Transform start_point;
    public Transform end_point;

    public GameObject blast_prefab ;
    float speed = 5.0f;
    float sendTime = 10.0f;
    float tempTime = 0;
    bool is_start;
    Transform target;
    float mid_distance;
    bool once;

	// Use this for initialization
	void Start () {

        speed = Random.Range(10.0f,15.0f);

        var route_length = Vector3.Distance(start_point.position, end_point.position);

        // Half the route: for example, a 40 unit route gives 20, so the blast spawns when 20 units
        // remain.
        mid_distance = route_length / 2f;

        gameObject.transform.position = start_point.transform.position;
    }

    int counter;

    // Update is called once per frame
    void Update ()
    {
        if(is_start)
        {
            var step = speed * Time.deltaTime;
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, target.position,step );
            var dis = Vector3.Distance(gameObject.transform.position, target.position);

            if(dis <= mid_distance && !once)
            {
                // once limits the blast to one per leg; it is reset on arrival.
                once = true;
                Instantiate(blast_prefab, gameObject.transform.position, Quaternion.identity);
            }

            // Any distance under 1 unit counts as arrival.
            if (dis < 1.0f)
            {
                once = false;
                is_start = false;
                hili_start();
            }

            transform.LookAt(target.position);
        }
	}

    public void hili_start()
    {

        GetComponent<AudioSource>().Play();

        // counter alternates between 0 and 1: the first call targets end_point and the next
        // targets start_point.
        if(counter == 1)
        {
            counter = 0;
            target = start_point;
        }
        else
        {
            counter++;
            target = end_point;
        }

        is_start = true;
    }

    public void disable_heli()
    {
        this.gameObject.GetComponent<AudioSource>().Stop();
    }
    public void enable_heli()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
    }
}
