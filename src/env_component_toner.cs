/*
 * Empty component: Start does nothing.
 */
using UnityEngine;

public class env_component_toner : MonoBehaviour {

    void Start () {
        

    }
    
}
