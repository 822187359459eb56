// Stands in for the gunner of the anti-aircraft gun package: it turns the gun about the vertical
// axis while told to move (its animation is art and is not rebuilt).
using UnityEngine;

public class FlaK38_Gunner : MonoBehaviour
{
    public Transform gun;
    const float speed = 30f; // degrees per second

    int direction = 0;

    void Update()
    {
        if (direction != 0)
            gun.rotation = Quaternion.Euler(0f, direction * speed * Time.deltaTime, 0f) * gun.rotation;
    }

    public void MoveTurretRight()
    {
        direction = 1;
    }

    public void MoveTurretLeft()
    {
        direction = -1;
    }

    public void StopMoving()
    {
        direction = 0;
    }
}
