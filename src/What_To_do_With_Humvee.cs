/*
 * Holds a single inspector-set flag, Stay_and_Fire, and has no behaviour of its own.
 */
using UnityEngine;

public class What_To_do_With_Humvee : MonoBehaviour {
    public bool Stay_and_Fire;
}
