using UnityEngine;

/// <summary>
/// Stores a boat transform and a flag; neither is read in this class.
/// </summary>
public class enemy_boat_fix : MonoBehaviour {

    bool can_fix;
    Transform boat_transform;
    // Use this for initialization
    void Start () {
    }
    public void setTransforminBoat(Transform boat)
    {
        boat_transform = boat;
        can_fix = true;
    }
    public void disable_canfix() {
        can_fix = false;
    }
    // Update is called once per frame
    void Update() {
    }
}
