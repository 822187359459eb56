/*
 * Picks the scene's skybox, ambient light and fog at start from skyboxes and ambient_color, which
 * are read with the same index. The index is random unless the mode maps GameManager.level_no to a
 * fixed entry in public_seq_array. The seq mode has no branch, so it applies nothing. Fog density
 * is drawn between two close bounds, or pinned to the lower bound when the object tagged env has
 * should_not_fog set.
 */
using UnityEngine;

public class env_start_meta : MonoBehaviour 
{
    public Material[] skyboxes;
    public Color[] ambient_color;
    public int[] public_seq_array;
    int[] seq_array;
    public int random_after_no;
    public enum start_effects {random,random_after,public_seq,seq};
    public start_effects start_effects_type;
    public enum fog_checker {use_fog,no_fog};
    public fog_checker fog_value;
    public Light dir_light;
    /// <summary>
    /// The random fog density is drawn between these two bounds.
    /// </summary>
    float fog_initial_value = 0.012f;
    float fog_final_value = 0.013f;


    void Start () 
    {
        // The index is drawn from the length of skyboxes, so ambient_color needs at least as many
        // entries.
        int index = Random.Range(0,skyboxes.Length);
        if (start_effects_type == start_effects.random) {

            // A null skybox entry keeps the current skybox but still applies the matching colour.
            if (skyboxes[index] != null) {
                RenderSettings.skybox = skyboxes[index];
            }
            RenderSettings.ambientLight = ambient_color[index];
            if (fog_value == fog_checker.use_fog) {
                RenderSettings.fogColor = ambient_color[index];
                RenderSettings.fogDensity = Random.Range(fog_initial_value,fog_final_value);
                if (GameObject.FindGameObjectWithTag("env") != null) {
                    if (GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().should_not_fog == true) {
                        RenderSettings.fogDensity = fog_initial_value;
                    }
                }
            } 
            
        } else if (start_effects_type == start_effects.random_after) {

            // range of the levels on which to use only just must be specified
            if (GameManager.level_no <= random_after_no && GameManager.level_no < public_seq_array.Length) {
                // Only levels up to random_after_no that also fall inside public_seq_array take a
                // fixed entry; with random_after_no 5, level 7 keeps the random index.
                index = public_seq_array[GameManager.level_no];
            }
            
            if (skyboxes[index] != null) {
                RenderSettings.skybox = skyboxes[index];
            }
            RenderSettings.ambientLight = ambient_color[index];
            
            if (dir_light != null) {
                // Only this mode also tints the directional light.
                dir_light.color = ambient_color[index];
            }

            if (fog_value == fog_checker.use_fog) {
                RenderSettings.fogColor = ambient_color[index];
                RenderSettings.fogDensity = Random.Range(fog_initial_value,fog_final_value);
                if (GameObject.FindGameObjectWithTag("env") != null) {
                    if (GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().should_not_fog == true) {
                        RenderSettings.fogDensity = fog_initial_value;
                    }
                }
            } 

        } else if (start_effects_type == start_effects.public_seq) {

            // range of the levels must be defined for 
            if (GameManager.level_no < public_seq_array.Length) {
                // An entry of -1 marks a level that keeps the random index.
                if (public_seq_array[GameManager.level_no] != -1) {
                    index = public_seq_array[GameManager.level_no];
                }
            }

            if (skyboxes[index] != null) {
                RenderSettings.skybox = skyboxes[index];
            }

            RenderSettings.ambientLight = ambient_color[index];
            
            if (fog_value == fog_checker.use_fog) {
                RenderSettings.fogColor = ambient_color[index];
                // This mode sets fog without checking should_not_fog.
                RenderSettings.fogDensity = Random.Range(fog_initial_value,fog_final_value);
            } 
        }
    }


    /// <summary>
    /// Draws a new fog density when fog is on, leaving the fog colour as it is.
    /// </summary>
    public void fog_settings () {
        if (fog_value == fog_checker.use_fog) {
            RenderSettings.fogDensity = Random.Range(fog_initial_value,fog_final_value);
        } 
    }

}
