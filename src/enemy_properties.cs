using UnityEngine;

public class enemy_properties : MonoBehaviour
{
    /// <summary>
    /// Stores the spawn id sent through my_spawn_id.
    /// </summary>
    int my_id;
    // Use this for initialization
    void Start()
    {

    }

    public void my_spawn_id(int id)
    {
        my_id = id;
    }

}
