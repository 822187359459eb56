/*
 * Runs a slow-motion shot that flies from its spawn point to a target and then hits it. On
 * creation it tells every object tagged enemy_soldier to stop its navmesh agent, halves time
 * scale, sets a static flag and hides the zoom panel. The caller should set the target point and
 * target object before calling start_moving. After that call, each frame moves the bullet along a
 * 0-to-1 lerp and eases time scale toward 0.1. When the lerp completes and a target object is set,
 * manipulate_final_effect damages the target, restores time scale, releases the camera and
 * destroys the bullet.
 */
using UnityEngine;

public class golden_effect_controller : MonoBehaviour
{
    private float speed_of_bullet = 200f;
    private float bullet_damage_value = 10f;
    public static bool is_golden_bullet = false;
    public GameObject cam_object;
    private Vector3 final_target;
    private GameObject final_gb;
    private bool start_movement = false;
    private GameObject zoom_panel;
    float time_of_lerper = 0.25f;

   private  Animation cam_anim;
   private  float speed_lerper;
    private Vector3 start_position;
   
    void Awake()
    {
        stop_all_enemies();
        // Halves game speed as soon as the effect exists. The public static flag is set here and
        // is not reset anywhere in this class.
        Time.timeScale = 0.5f;
        
            is_golden_bullet = true;
         if(GameObject.FindGameObjectWithTag("zoom_panel") != null)
        {
            zoom_panel = GameObject.FindGameObjectWithTag("zoom_panel");
            zoom_panel.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        speed_of_bullet = 10f;
        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_golden_shot");
        }


        cam_anim = cam_object.GetComponent<Animation>();
        // The flight length comes from the camera clip. A 2.9 second clip gives 2.9 / 14.5 = 0.2
        // seconds, and Update divides deltaTime by this value.
        time_of_lerper = cam_anim["cam_anim1"].length / 14.5f;
        cam_anim["cam_anim1"].speed = 2.5f;


        start_position = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        // While the game is paused at time scale zero, the flight is frozen.
        if (Time.timeScale <= 0f)
        {
            return;
        }

        if (start_movement == true)
        {

            // Time.deltaTime is scaled, so as time scale falls toward 0.1 the bullet covers less
            // of its path per real second. Vector3.Lerp clamps the factor, so once it passes 1 the
            // bullet stays at the target.
            speed_lerper = speed_lerper + Time.deltaTime / time_of_lerper;

            Time.timeScale = Mathf.MoveTowards(Time.timeScale, 0.1f, 0.5f * Time.deltaTime);

           transform.position = Vector3.Lerp(start_position, final_target, speed_lerper);

            // Impact needs both a finished path and a target object. With no object set, the
            // bullet waits at the target point and keeps updating.
            if (speed_lerper >= 1f && final_gb != null)
            {
             
                manipulate_final_effect();
                
            }

        }



    }

    /// <summary>
    /// Undoes the animator freeze applied in set_final_gb, so the target animates again even if the
    /// bullet is removed early.
    /// </summary>
    void OnDestroy()
    {
        if (final_gb != null && final_gb.GetComponent<enemy_damage>())
        {
            final_gb.GetComponent<enemy_damage>().animator.speed = 1;
        }
    }

    public void set_final_target(Vector3 target_to_set)
    {
        final_target = target_to_set;
       
        this.transform.LookAt(final_target);
    }

    public void set_final_gb(GameObject gb_to_set)
    {
        if (gb_to_set != null)
        {
            final_gb = gb_to_set;

            if (final_gb.GetComponent<enemy_damage>()) 
            {
                final_gb.GetComponent<enemy_damage>().animator.speed = 0;
            }
        }
    }

    public void manipulate_final_effect()
    {


        // Only objects tagged enemy_soldier take damage, a fixed 10000 sent by message.
        if (final_gb.tag == "enemy_soldier")
        {
            bullet_damage_value = bullet_manager.Instance.bullet_damage_capacity;
            final_gb.SendMessage("damage_is", 10000f);
        }

      
        Time.timeScale = 1f;

        this.gameObject.SendMessage("play_hit_sound");

        // Detaches the camera from its parent and stops its clip. It then sends the camera
        // start_backing with this bullet as the argument.
        stop_cam_nullparent();

        if (zoom_panel != null)
        {
            zoom_panel.SetActive(true);
        }
        
            Destroy(this.gameObject);
        
    }


    public void start_moving()
    {
        start_movement = true;
        this.gameObject.SendMessage("fade_out");

        Time.timeScale = 0.5f;

        start_cam_animation();

    }

    public void start_cam_animation()
    {

        cam_object.GetComponent<Animation>().CrossFade("cam_anim1", 0.01f);

    }

    public void stop_cam_nullparent()
    {
        cam_object.transform.parent = null;
        cam_object.GetComponent<Animation>().Stop();
        cam_object.SendMessage("start_backing", this.gameObject);
    }

    public void stop_all_enemies()
    {
        GameObject[] enemy_gameobjects = GameObject.FindGameObjectsWithTag("enemy_soldier");
        if (enemy_gameobjects.Length > 0)
        {
            foreach (GameObject current_enemy in enemy_gameobjects)
            {
                if (current_enemy != null)
                {
                    current_enemy.SendMessage("golden_shot_stop_navmesh_agent", SendMessageOptions.DontRequireReceiver);
                }

            }
        }

    }
}
