/*
 * On a collision with an object tagged blocker or ground, spawns the explosion prefab at its own
 * position and rotation and destroys itself; other collisions are ignored.
 */
using UnityEngine;

public class eexxplode : MonoBehaviour {

    public GameObject explosion;

    void Start () {
	
	}
	
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "blocker" || collision.gameObject.tag == "ground")
        {
            Instantiate(explosion, this.transform.position, this.transform.rotation);
            Destroy(gameObject);
        }
    }
}
