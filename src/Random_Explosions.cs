/*
 * Spawns a random explosion prefab every one to three seconds for as long as the object lives,
 * restarting its own coroutine after each spawn.
 */
using System.Collections;
using UnityEngine;

public class Random_Explosions : MonoBehaviour {

	public GameObject[] Explosions;
    public GameObject[] Points;
	void Start ()
    {
        StartCoroutine(Do_Explosion());
	}

    IEnumerator Do_Explosion ()
    {
        // Integer Random.Range excludes its upper bound, so the wait is 1, 2 or 3 seconds.
        yield return new WaitForSeconds((float)Random.Range(1, 4));
        // Position and rotation are taken from two independently chosen random points.
        Instantiate(Explosions[Random.Range(0, Explosions.Length)], Points[Random.Range(0,Points.Length)].transform.position, Points[Random.Range(0, Points.Length)].transform.rotation);
        StartCoroutine(Do_Explosion());
    }
}
