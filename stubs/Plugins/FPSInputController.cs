// Stands in for the standard-asset FPS input script on the Player: the fire button
// (continous_clicked) calls shoot_pressed, which fires the player's Crew_Turret_Controller.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
    public void shoot_pressed()
    {
        Crew_Turret_Controller turret = GetComponentInChildren<Crew_Turret_Controller>();
        turret.is_shooting = true;
        turret.Shoot();
    }
}
