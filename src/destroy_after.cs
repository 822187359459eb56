/*
 * Destroys its own game object destroy_time seconds after it starts.
 */
using UnityEngine;

public class destroy_after : MonoBehaviour
{
    public float destroy_time = 0.2f;
    void Start()
    {
        Destroy(gameObject, destroy_time);
    }
}
