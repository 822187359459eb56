using UnityEngine;

/// <summary>
/// Spins the shared skybox material; speed is randomized between -3.5 and 3.5 degrees per second,
/// so it may turn either way.
/// </summary>
public class sky_box_rotation : MonoBehaviour {

    Material skybox;
    public float speed;
    // Use this for initialization
    void Start ()
    {
        skybox = RenderSettings.skybox;
        speed = Random.Range(-3.5f, 3.5f);
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Rotation uses the absolute Time.time, not an accumulated value, so changing speed causes
		// a jump.
		skybox.SetFloat("_Rotation", Time.time * speed);
	}

}
