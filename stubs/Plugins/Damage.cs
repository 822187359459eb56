// Stands in for the weapon package's Damage component (an int Damage carried by bullets).
// C# forbids a member named like its own class, so the field sits on a base class and Damage
// inherits it: callers keep `GetComponent<Damage>()` and `damage.Damage`.
using UnityEngine;

public class Damage : DamageValue
{
}

public class DamageValue : MonoBehaviour
{
    public int Damage;
}
