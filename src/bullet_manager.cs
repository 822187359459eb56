using UnityEngine;

/// <summary>
/// Holds the damage one player bullet can deal, for scripts that look it up through Instance.
/// </summary>
public class bullet_manager : MonoBehaviour {

    public static bullet_manager Instance;

    public float bullet_damage_capacity;

    void Awake () {
        Instance = this;
    }
}
