/*
 * Breakable cover. Each dec_health call subtracts 1000, so from the default health of 100 one call
 * drops it to -900 and passes every threshold at once. Below 20 the colliders on remaing_objs are
 * turned off. At zero or below, two explosions spawn and the destroyable pieces get physics and
 * are removed after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class cover_health : MonoBehaviour {

    public float total_health = 100;
    
    public GameObject[] destroyable_objs;
    public GameObject[] remaing_objs;

    public bool _is_explodable = false;
    public GameObject explosion_obj;


    void Start () {
	
	}

	public void dec_health()
    {
        
        total_health = total_health - 1000f;
        

        // Explodable cover spawns an extra explosion and is destroyed at the end of the frame; the
        // steps below still run in this same call.
        if( _is_explodable == true && total_health <= 0)
            {
                GameObject exp =  Instantiate(explosion_obj, this.transform.position,this.transform.rotation);
                Destroy(this.gameObject);
            }
        if(total_health < 20)
        {
            foreach(GameObject obj in remaing_objs )
            {
                obj.GetComponent<BoxCollider>().enabled = false;
            }
        }

		if(total_health <= 0)
        {
            GameObject exp2 = Instantiate(explosion_obj, this.transform.position, this.transform.rotation);
            // The second blast is offset by (+1, +4, -1) from the cover's position.
            Vector3 exp3_pos = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y + 4.0f, this.transform.position.z - 1.0f);
            GameObject exp3 = Instantiate(explosion_obj, exp3_pos, Quaternion.identity);

            foreach (GameObject piece in destroyable_objs)
            {
                if (piece != null)
                {
                    // Pieces change from kinematic triggers to solid physics bodies so that they
                    // fall, then disappear after 3 seconds.
                    piece.GetComponent<Rigidbody>().isKinematic = false;
                    piece.GetComponent<BoxCollider>().isTrigger = false;
                    Destroy(piece, 3f);
                }
            }
        }
    }
}
