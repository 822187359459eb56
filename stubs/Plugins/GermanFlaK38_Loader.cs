// Stands in for the loader of the anti-aircraft gun package: ReloadGun does what the reload
// animation's events would: reloading_start_event at its start, reloding_end_event at its end,
// then ReloadEnd on the Crew_Turret_Controller it serves.
using System.Collections;
using UnityEngine;

public class GermanFlaK38_Loader : MonoBehaviour
{
    public Crew_Turret_Controller turret_controller;
    const float reload_time = 3f;

    public void ReloadGun()
    {
        StartCoroutine(reload());
    }

    IEnumerator reload()
    {
        turret_controller.reloading_start_event();
        yield return new WaitForSeconds(reload_time);
        turret_controller.reloding_end_event();
        turret_controller.ReloadEnd();
    }
}
