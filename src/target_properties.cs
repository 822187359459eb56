using UnityEngine;

/// <summary>
/// Marks a firing spot: soldiers crouch behind a blocker, or step out from a pillar to
/// pillar_new_destination before firing.
/// </summary>
public class target_properties : MonoBehaviour {

    public bool is_blocker;
    public bool is_pillar;
    public Transform pillar_new_destination;

    public Transform get_pillar_new_destination () {
        return pillar_new_destination;
    }
}
